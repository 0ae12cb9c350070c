/*
 * Turns one WebApiResult into a bindable row with a title, a success flag, an error code and a
 * localized description. The constructor reads the result in two passes: a non-null Successful
 * sets the flag and the success text with code 0, then a non-null ErrorCode replaces the code and
 * picks the description from it. A null result leaves only the title set.
 */
namespace ELNOVAN.UI.Common.DialogService.ExportToDatapoolResultDialog
{
    using System.Text;

    using ELNOVAN.Common;
    using ELNOVAN.Common.DataPool;
    using static ELNOVAN.UI.Common.Localization.CommonLocalization;

    public class ExportToDatapoolResultItem : BindableBase
    {
        public ExportToDatapoolResultItem(string title, WebApiResult webApiResult)
        {
            this.Title = title;

            if (webApiResult != null)
            {
                // When Successful is null, IsSuccessful stays false and Description stays null
                // unless the error-code pass below sets it.
                if (webApiResult.Successful != null)
                {
                    this.IsSuccessful = webApiResult?.Successful == true;
                    this.ErrorCode = 0;
                    this.Description = DataPoolExportItemSuccessful;
                }
            }

            // The code overrides the earlier success text. A code of 0 or 100000 reads as success,
            // while any other value, e.g. 7, is looked up as resource DataPoolExportErrorCode7.
            // IsSuccessful is not touched here, so it still reflects Successful alone.
            if (webApiResult != null)
            {
                if (webApiResult.ErrorCode != null)
                {
                    this.ErrorCode = webApiResult?.ErrorCode ?? -1;
                    this.Description = this.ErrorCode == 0 || this.ErrorCode == 100000
                                           ? DataPoolExportItemSuccessful
                                           : Localization.CommonLocalization.ResourceManager.GetString(
                                               $"DataPoolExportErrorCode{this.ErrorCode}");
                }
            }
        }

        private bool isSuccessful;
        private int errorCode;
        private string description;
        private string title;

        public bool IsSuccessful
        {
            get { return this.isSuccessful; }
            private set { this.Set(ref this.isSuccessful, value); }
        }

        public int ErrorCode
        {
            get { return this.errorCode; }
            private set { this.Set(ref this.errorCode, value); }
        }

        public string Description
        {
            get { return this.description; }
            private set { this.Set(ref this.description, value); }
        }

        public string Title
        {
            get { return this.title; }
            private set { this.Set(ref this.title, value); }
        }
    }
}
