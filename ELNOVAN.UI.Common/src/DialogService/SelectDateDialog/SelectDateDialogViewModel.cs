/*
 * Holds the header, initial text and chosen date for the date selection dialog, all set once in
 * the constructor. Every property setter routes through the base class's Set method.
 */
using System;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.SelectDateDialog
{
    public class SelectDateDialogViewModel : BaseViewModel
    {
        private string header;
        private string initialText;
        private DateTime selectedDateTime;

        public string Header
        {
            get { return header; }
            set { Set(ref header, value); }
        }

        public string InitialText
        {
            get { return initialText; }
            set { Set(ref initialText, value); }
        }

        public DateTime SelectedDateTime
        {
            get { return selectedDateTime; }
            set { Set(ref selectedDateTime, value); }
        }

        public SelectDateDialogViewModel(string header, string initialText, DateTime? dateTime = null)
        {
            Header = header;
            InitialText = initialText;
            // When no date is passed, the dialog starts at the current local date and time instead
            // of DateTime's default minimum value.
            SelectedDateTime = dateTime ?? DateTime.Now;
        }
    }
}
