/*
 * Carries the callback that shows or hides an entrance when given true or false.
 */
using System;

namespace Home3D
{
	public class EntranceVisibilityDelegateModel
	{
		public Action<bool> SetEntranceVisibilityDelegate;
	}
}
