namespace Components.UniShare
{
    /// <summary>What a share posts: a title, a text and the link it opens.</summary>
    public class ShareContent
    {
        public string title;
        public string text;
        public string url;
    }
}
