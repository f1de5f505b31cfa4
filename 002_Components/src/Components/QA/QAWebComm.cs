using System;
using GameBase.Http;
using LitJson;
using UniRx;

namespace Components.QA
{
    /// <summary>The customer service's web requests.</summary>
    public static class QAWebComm
    {
        /// <summary>
        /// The page of a chat with the customer service for the signed-in user: the guide page, asked with the user's
        /// token, answers it as {"url": ..}; once, or the request's error.
        /// </summary>
        public static IObservable<string> GetChatUrl(string guideUrl) =>
            ObservableHttp.GetJson(guideUrl, true).Select(reply => (string)JsonMapper.ToObject(reply)["url"]);
    }
}
