/*
 * Controls the account-binding menu by pushing BindThirdView models whose callbacks route clicks
 * to phone binding, a third-party bind or unbind round trip, or an account-deletion request.
 * Channel visibility comes from the delivery config and platform flags, and AnyValidBindChannel
 * tells callers whether any channel is available at all. A bind click first asks the server
 * whether the account is already bound, then shows the unbind page or runs the bind flow. Network
 * steps show a Waiting overlay that is cleared on success and on failure, and in the editor the
 * server calls are replaced by local results.
 */
using System;
using System.Threading.Tasks;
using Components.Enter;
using Components.ExceptionTrack;
using Components.PhoneNumber;
using Components.ServerEvent;
using Components.TopicApp.Data;
using GameBase;
using Nornerio.Protocol.API.OAuth;
using Robertluo;
using UniRx;
using UnityEngine;
using Keyword = Components.ServerEvent.Keyword;

namespace Components.BindThirdSetting
{
    public class BindThirdCtrler : SubCtrler 
    {
        public BindPhoneNumberCtrler BindPhoneNumberCtrler;

        private bool IsShowPhone()
        {
            return App.database.gameConfig.App.AppDeliveryConfig.CanBindPhone;
        }
        
        private bool IsShowWeChat()
        {
            // Needs both a mobile or editor runtime and the config switch; on other platforms the
            // button stays hidden whatever the config says.
            return (FeatureConfig.IsMobile || FeatureConfig.IsInEditor) 
                 && App.database.gameConfig.App.AppDeliveryConfig.CanBindWeChat;
        }
        
        private bool IsShowApple()
        {
            // Depends on the platform alone, with no config switch.
            return FeatureConfig.IsApple || FeatureConfig.IsInEditor;
        }

        public bool AnyValidBindChannel()
        {
            return IsShowPhone() || IsShowWeChat() || IsShowApple();
        }
        
        #region Show

        public void Show()
        {
            PushToView(new BindThirdView.Model
            {
                isShow = true,
                isShowPhone = IsShowPhone(),
                isShowWeChat = IsShowWeChat(),
                isShowApple = IsShowApple(),
                isShowDelete = true,
                pageType = BindThirdView.PageType.ChooseBindChannel,
                onClickBindPhone = async () =>
                {
                    // The menu is hidden only after the phone flow's task completes.
                    await BindPhoneNumberCtrler.Show();
                    Hide();
                },
                onClickBindWeChat = async () =>
                {
                    // The whole check, then bind or unbind, runs from this one click; its errors
                    // are caught inside CheckBindState.
                    await CheckBindState(Nornerio.CoreData.Authorization.ThirdOauthType.WeChat);
                },
                onClickDeleteAccount = async () =>
                {
                    // The deletion form is pushed first and the menu is hidden afterwards.
                    await PushToView(new DeleteAccountView.Model
                    {
                        onClickServiceBtn = async () => { await Home2.TopBar.OnCustomerService(); },
                        onClickDeleteAccount = (contact, reason) =>
                        {
                            // The overlay stays up until the send succeeds or fails in the
                            // subscription below.
                            Waiting.CreateInstance("正在提交...");
                            // The request is an event keyed by type, contact and reason; client
                            // and device data are appended after these pairs.
                            var extraKeyValues = new System.Collections.Generic.List<System.Tuple<Edn, Edn>>
                            {
                                new System.Tuple<Edn, Edn>(Keyword.Type, Keyword.Action.DeleteAccount),
                                new System.Tuple<Edn, Edn>(Keyword.DeleteAccount.Contact, Edn.NewEString(contact)),
                                new System.Tuple<Edn, Edn>(Keyword.DeleteAccount.Reason, Edn.NewEString(reason))
                            };
                            // Client and device data are built in separate try blocks, so a
                            // failure in one is only logged and the request is still sent with the
                            // remaining pairs.
                            try
                            {
                                var clientData = new ClientData
                                {
                                    Version = Configs.AppVersion,
                                    AppType = App.database.gameConfig.App.AppType,
                                    AppDeliveryChannel = App.database.gameConfig.App.AppDeliveryChannel,
                                    GameChannel = App.gameArchive.GameChannelInfo
                                };
                                extraKeyValues.AddRange(clientData.ToEdnKeyValues());
                            }
                            catch (System.Exception e)
                            {
                                DebugWrapper.LogExceptionWithExtraMessage(e, "ClientData build error");
                            }
                            try
                            {
                                extraKeyValues.AddRange(App.database.deviceInfo.ToEdnKeyValues());
                            }
                            catch (System.Exception e)
                            {
                                DebugWrapper.LogExceptionWithExtraMessage(e, "DeviceInfo build error");
                            }

                            // On success the form is closed by pushing a model with close set; on
                            // error the form stays open.
                            ClientSendEventComm.SendEvent(extraKeyValues.ToArray()).Subscribe(_ =>
                            {
                                Waiting.ClearInstance();
                                MessageBox.ShowMessage("提交申请成功，我们将于7个工作日内完成审核。");
                                PushToView(new DeleteAccountView.Model() { close = true });
                            }, exp =>
                            {
                                Waiting.ClearInstance();
                                MessageBox.ShowMessage("网络异常，请稍候再试");
                                DebugWrapper.LogExceptionWithExtraMessage(exp, "提交删除账号审核失败");
                            });
                        }
                    });
                    Hide();
                }
            });
        }
        #endregion

        private async Task CheckBindState(Nornerio.CoreData.Authorization.ThirdOauthType type)
        {
            try
            {
                // The report is sent before any network call, so it is recorded even if the check
                // then fails.
                App.uniReport.Report(new[] { "BindThird", type.ToString() }, 0f);
                Waiting.CreateInstance("正在查询绑定状态...");
                var isBinded = await IsBound(type);
                // Cleared before branching because AskUnbind and Bind each manage their own
                // overlay or page.
                Waiting.ClearInstance();
                if (isBinded)
                {
                    AskUnbind(type);
                }
                else
                {
                    await Bind(type);
                }
            }
            catch (System.Exception exc)
            {
                Waiting.ClearInstance();
                MessageBox.ShowMessage(ExceptionFormatter.ToUserFriendlyString(exc));
            }
        }

        /// <summary>
        /// Editor-only toggle: each IsBound call in the editor flips it, so consecutive checks
        /// alternate, starting with bound.
        /// </summary>
        private bool testIsBound;
        private async Task<bool> IsBound(Nornerio.CoreData.Authorization.ThirdOauthType type)
        {
            if (FeatureConfig.IsInEditor)
            {
                testIsBound = !testIsBound;
                return testIsBound;
            }

            // Both awaits can throw; the exception reaches CheckBindState, which clears the
            // overlay and shows a message.
            var result = await ThirdServiceComm.IsBindThird(App.database.CurrentUsername,
                type, await App.dataUpdater.GetUserTokenAsync());
            return result.IsBound;
        }

        private async Task Bind(Nornerio.CoreData.Authorization.ThirdOauthType type)
        {
            // The menu is hidden before binding, so on failure only the message box remains.
            Hide();
            Waiting.CreateInstance("正在绑定...");
            BindResult bindResult;
            if (FeatureConfig.IsInEditor)
            {
                bindResult = new BindResult { IsBound = true, };
            }
            else
            {
                var userToken = await App.dataUpdater.GetUserTokenAsync();
                var authData = await BindThird.GetAuthDataAsync(type);
                bindResult = await ThirdServiceComm.BindThird(userToken, 
                    authData);
            }
            // Exceptions from the awaits above propagate to CheckBindState, which clears the
            // overlay there instead.
            Waiting.ClearInstance();
            if (bindResult.IsBound)
            {
                await PushToView(new BindThirdView.Model
                {
                    isShow = true,
                    pageType = BindThirdView.PageType.BindSuccess
                });
            }
            else
            {
                MessageBox.ShowMessage("绑定失败：" + bindResult.ErrorMessage);
            }
        }

        /// <summary>
        /// Only shows the confirmation page; nothing is unbound until the user presses its unbind
        /// button.
        /// </summary>
        private void AskUnbind(Nornerio.CoreData.Authorization.ThirdOauthType type)
        {
            PushToView(new BindThirdView.Model
            {
                isShow = true,
                pageType = BindThirdView.PageType.Unbind,
                onUnbind = async () =>
                {
                    await Unbind(type);
                }
            });
        }
        
        private async Task Unbind(Nornerio.CoreData.Authorization.ThirdOauthType type)
        {
            try
            {
                // This method catches its own errors because it runs from a button callback, not
                // through CheckBindState.
                Hide();
                App.uniReport.Report(new[] { "UnbindThird", type.ToString() }, 0f);
                Waiting.CreateInstance("正在解绑...");
                UnbindResult unbindResult;
                if (FeatureConfig.IsInEditor)
                {
                    unbindResult = new UnbindResult {Result = true,};
                }
                else
                {
                    var userToken = await App.dataUpdater.GetUserTokenAsync();
                    // Unbinding fetches fresh auth data for the channel, as binding does.
                    var authData = await BindThird.GetAuthDataAsync(type);
                    unbindResult = await ThirdServiceComm.UnbindThird(userToken, authData);
                }
                Waiting.ClearInstance();
                if (unbindResult.Result)
                {
                    MessageBox.ShowMessage("解绑成功!");
                }
                else
                {
                    MessageBox.ShowMessage("解绑失败：" + unbindResult.ErrorMessage);
                }
            }
            catch (System.Exception exc)
            {
                Waiting.ClearInstance();
                MessageBox.ShowMessage(ExceptionFormatter.ToUserFriendlyString(exc));
            }
        }
        
        /// <summary>
        /// A model carrying only isShow false makes the view deactivate itself without touching its
        /// pages or listeners.
        /// </summary>
        private void Hide()
        {
            PushToView(new BindThirdView.Model { isShow = false });
        }
    }
}
