namespace Components.UniShare
{
    /// <summary>The social platforms a share can go to.</summary>
    public enum SocialPlatform
    {
        WeChat,
        WeChatMoments,
    }
}
