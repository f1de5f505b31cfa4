using System;
using System.Threading.Tasks;
using Components.BindThirdSetting;
using Components.ExceptionTrack;
using Nornerio.CoreData.Authorization;

namespace Components.PhoneNumber
{
    /// <summary>
    /// Binds the device's phone number to the player's account: the carrier's sign-in gives the code, the
    /// account server binds the number it stands for.
    /// </summary>
    public class BindPhoneNumberCtrler : SubCtrler
    {
        /// <summary>Ends when the player has been told how the binding went.</summary>
        public async Task Show()
        {
            try
            {
                Waiting.CreateInstance("正在绑定手机...");
                var result = await ThirdServiceComm.BindThird(await App.dataUpdater.GetUserTokenAsync(),
                    await BindThird.GetAuthDataAsync(ThirdOauthType.Phone));
                Waiting.ClearInstance();
                await MessageBox.ShowMessage(result.IsBound
                    ? "手机绑定成功：" + result.PhoneNumber?.Number
                    : "绑定失败：" + result.ErrorMessage);
            }
            catch (Exception e)
            {
                Waiting.ClearInstance();
                await MessageBox.ShowMessage(ExceptionFormatter.ToUserFriendlyString(e));
            }
        }
    }
}
