using System;

namespace Components.UniShare
{
    /// <summary>
    /// A share to a social platform, started when made: the platform's share SDK posts the content, and the callback
    /// gets whether it went out.
    /// </summary>
    public class ShareJob
    {
        public enum ShareEventType
        {
            Record,
        }

        public class ShareEvent
        {
            public ShareEventType eventType;
            public SocialPlatform sharePlatform;
        }

        public ShareJob(ShareEvent shareEvent, ShareContent content, Action<bool> callback)
        {
            Share(shareEvent.sharePlatform, content, callback);
        }

        static async void Share(SocialPlatform platform, ShareContent content, Action<bool> callback)
        {
            bool isSuccess;
            try
            {
                isSuccess = await StandIns.PlatformShare.ShareAsync(platform.ToString(), content.title, content.text, content.url);
            }
            catch (Exception e)
            {
                e.LogException();
                isSuccess = false;
            }
            callback?.Invoke(isSuccess);
        }
    }
}
