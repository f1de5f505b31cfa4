namespace Home
{
    /// <summary>
    /// A notice of a text followed by a hyperlink's text. Partial: here its model.
    /// </summary>
    public partial class TextHyperlinkView
    {
        public class Model
        {
            public readonly string text;
            public readonly string hyperlinkText;

            public Model(string text, string hyperlinkText)
            {
                this.text = text;
                this.hyperlinkText = hyperlinkText;
            }
        }
    }
}
