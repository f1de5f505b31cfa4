namespace Components.Audio.Gramophones.Scripts
{
    /// <summary>
    /// The music box (GlobalSceneController.MusicBoxCtrl). Partial: here what the music box hyperlink opens.
    /// </summary>
    public partial class MusicBoxCtrl : SubCtrler
    {
        /// <summary>What the music box's view shows.</summary>
        public class Model
        {
            public bool isShow;
        }

        public void Show() => PushToViewNoBlocking(new Model { isShow = true });
    }
}
