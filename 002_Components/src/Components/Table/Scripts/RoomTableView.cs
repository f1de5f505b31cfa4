/*
 * Shows or hides its GameObject from a model; the Show and Hide properties build a new model
 * instance on every access.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Components.Table.Scripts
{
    public class RoomTableView : ModelingView<RoomTableView.Model>
    {        
        public class Model
        {
            public bool  IsShow;

            public static Model Show => new Model{ IsShow = true};
            public static Model Hide => new Model{ IsShow = false};
        }
        
        public override Task UpdateView(Model model)
        {
            gameObject.SetActive(model.IsShow);
            return Task.CompletedTask;
        }
    }
}
