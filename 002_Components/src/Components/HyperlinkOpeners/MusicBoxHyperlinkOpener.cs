/*
 * Shows the music box belonging to the global default scene controller when a music-box hyperlink
 * is opened.
 */
using Components.Audio.Gramophones.Scripts;
using Components.GlobalScene;
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Components.HyperlinkOpeners
{
    public class MusicBoxHyperlinkOpener : AHyperlinkOpener<MusicBoxHyperlink>
    {
        private readonly MusicBoxCtrl _ctrl;

        public MusicBoxHyperlinkOpener()
        {
            // The controller is looked up once, at construction. If the scene controller is not a
            // GlobalSceneController, _ctrl stays null.
            _ctrl = (App.controllerHub.GetSceneController(SceneType.GlobalDefault) as GlobalSceneController)?.MusicBoxCtrl;
        }

        public override async Task<MusicBoxHyperlink> OpenAsync(MusicBoxHyperlink hyperlink)
        {
            await Task.Run(() => { });

            _ctrl.Show();
            
            return hyperlink;
        }
    }
}
