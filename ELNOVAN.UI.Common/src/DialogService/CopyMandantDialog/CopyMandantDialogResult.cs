namespace ELNOVAN.UI.Common.DialogService.CopyMandantDialog
{
    /// <summary>
    /// Whether the copy was confirmed, with the number and description of the new client.
    /// </summary>
    public class CopyMandantDialogResult
    {
        public CopyMandantDialogResult(bool confirmed, int mandantNumber, string mandantDescription)
        {
            Confirmed = confirmed;
            MandantNumber = mandantNumber;
            MandantDescription = mandantDescription;
        }

        public bool Confirmed { get; private set; }

        public int MandantNumber { get; private set; }

        public string MandantDescription { get; private set; }
    }
}
