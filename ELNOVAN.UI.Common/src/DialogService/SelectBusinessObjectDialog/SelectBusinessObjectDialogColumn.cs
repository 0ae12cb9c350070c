/*
 * Pairs a binding path (Column) with the header text shown for one grid column. Both values can be
 * set only through the constructor, because the property setters are private.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog
{
    public class SelectBusinessObjectDialogColumn : BindableBase
    {
        private string column;
        private string header;

        public SelectBusinessObjectDialogColumn(string column, string header)
        {
            this.Column = column;
            this.Header = header;
        }

        public string Column
        {
            get => column;
            private set => Set(() => Column, ref column, value);
        }

        public string Header
        {
            get => header;
            private set => Set(() => Header, ref header, value);
        }
    }
}
