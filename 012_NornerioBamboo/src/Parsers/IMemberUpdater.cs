/*
 * Lets the parsers get and set one member on a target and learn its type.
 */
using System;

namespace Nornerio.Bamboo.Parsers
{
	public interface IMemberUpdater
	{
		void SetValue(object target, object value);
		object GetValue(object target);
		object GetRawConstantValue();
		Type   ValueType { get; }
		bool Writeable { get; }
	}
}
