/*
 * Creates the global scene's account and store controllers once, as readonly fields of the scene
 * controller, so every caller shares the same instances.
 */
using Components.Audio.Gramophones.Scripts;
using Components.BindThirdSetting;
using Components.InteractiveProp.Scripts;
using Components.PhoneNumber;
using Components.Prop;
using Components.RankBoard;
using Components.ResetPassword;

namespace Components.GlobalScene
{
    public partial class GlobalSceneController
    {
        /// <summary>
        /// The object initializer gives BindThirdCtrler its own BindPhoneNumberCtrler when it is
        /// constructed.
        /// </summary>
        public readonly BindThirdCtrler BindThirdCtrler = new BindThirdCtrler { BindPhoneNumberCtrler = new BindPhoneNumberCtrler() };
        public readonly ResetPasswordCtrler ResetPasswordCtrler = new ResetPasswordCtrler();

        // The controllers the hyperlink openers open.
        public readonly MusicBoxCtrl MusicBoxCtrl = new MusicBoxCtrl();
        public readonly PropLetterCtrler PropLetterCtrler = new PropLetterCtrler();
        public readonly FriendsViewCtrler FriendsViewCtrler = new FriendsViewCtrler();
        /// <summary>
        /// RegisterOpeners hands PropStoreCtrler to the prop buy opener and PropBuyCtrler to the
        /// pay verification opener, each together with the app's data updater.
        /// </summary>
        public readonly PropStoreCtrler PropStoreCtrler = new PropStoreCtrler();
        public readonly PropBuyCtrler PropBuyCtrler = new PropBuyCtrler();
        public readonly FastPropPackageCtrler FastPropPackageCtrler = new FastPropPackageCtrler();
        public readonly RankBoardCtrler RankBoardCtrler = new RankBoardCtrler();
        public readonly InteractiveCtrler InteractiveCtrler = new InteractiveCtrler();
    }
}
