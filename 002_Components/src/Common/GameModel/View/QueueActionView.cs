using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Common.GameModel.View
{
    /// <summary>Runs the room's queued work after its delay; the models after it wait until it ran.</summary>
    public class QueueActionView : Components.ModelingView<QueueActionModel>
    {
        public override async Task UpdateView(QueueActionModel model)
        {
            if (model.delay > 0) await Task.Delay(TimeSpan.FromSeconds(model.delay));
            try
            {
                model.action?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
