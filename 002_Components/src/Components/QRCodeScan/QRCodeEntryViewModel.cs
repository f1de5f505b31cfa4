namespace Components.QRCodeScan
{
    /// <summary>
    /// The model of the QR code scanner's entry view: shown or hidden.
    /// </summary>
    public class QRCodeEntryViewModel
    {
        public readonly bool isShow;

        public QRCodeEntryViewModel(bool isShow)
        {
            this.isShow = isShow;
        }
    }
}
