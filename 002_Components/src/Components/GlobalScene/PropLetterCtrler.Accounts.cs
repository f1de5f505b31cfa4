namespace Components.GlobalScene
{
    /// <summary>
    /// The letters players send each other with props. Partial: here the letter a hyperlink brings.
    /// </summary>
    public partial class PropLetterCtrler : SubCtrler
    {
        /// <summary>Shows the letter to the player.</summary>
        public void ReceiveLetter(string senderUser, string textContent) =>
            _ = MessageBox.ShowMessage($"{senderUser}：{textContent}");
    }
}
