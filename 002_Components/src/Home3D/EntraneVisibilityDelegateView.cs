/*
 * Stores the latest model and answers IActiveDelegate.SetActive by calling the model's visibility
 * callback. SetActive therefore relies on an earlier UpdateView having stored a model.
 */
using System.Threading.Tasks;
using Components;
using Components.Extend;

namespace Home3D
{
	public class EntraneVisibilityDelegateView : ModelingView<EntranceVisibilityDelegateModel>,IActiveDelegate
	{
		private EntranceVisibilityDelegateModel m_model;

		public override Task UpdateView(EntranceVisibilityDelegateModel model)
		{
			m_model = model;
			return Task.CompletedTask;
		}

		public void SetActive(bool active)
		{
			m_model.SetEntranceVisibilityDelegate(active);
		}
	}
}
