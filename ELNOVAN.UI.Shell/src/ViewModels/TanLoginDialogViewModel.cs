using System.Collections.Generic;

using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Shell.Commands.Tan;

namespace ELNOVAN.UI.Shell.ViewModels
{
    /// <summary>
    /// Second login step: the one-time code is sent by SMS or mail and confirmed; a client
    /// administrator may pick another office on the way.
    /// </summary>
    public class TanLoginDialogViewModel : BaseViewModel
    {
        private bool sendTanBySms;
        private bool sendTanByMail;
        private string tanNumber;
        private Office selectedOffice;
        private bool isBusy;

        /// <summary>
        /// The confirm command runs additionalAction once the code is accepted.
        /// </summary>
        public TanLoginDialogViewModel(System.Action additionalAction)
        {
            SendTanCommand = new SendTanCommand(this);
            ConfirmTanCommand = new ConfirmTanCommand(this, additionalAction);
        }

        public bool SendTanBySms
        {
            get { return sendTanBySms; }
            set { Set(ref sendTanBySms, value); }
        }

        public bool SendTanByMail
        {
            get { return sendTanByMail; }
            set { Set(ref sendTanByMail, value); }
        }

        public string TanNumber
        {
            get { return tanNumber; }
            set { Set(ref tanNumber, value); }
        }

        /// <summary>
        /// The offices a client administrator can choose from; empty for everyone else.
        /// </summary>
        public List<Office> Offices { get; set; } = new List<Office>();

        public Office SelectedOffice
        {
            get { return selectedOffice; }
            set { Set(ref selectedOffice, value); }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { Set(ref isBusy, value); }
        }

        public SendTanCommand SendTanCommand { get; private set; }

        public ConfirmTanCommand ConfirmTanCommand { get; private set; }

        /// <summary>
        /// Order: preferred method if its contact is present, then SMS if a mobile number exists,
        /// then email, else neither. Example: preference Email with no address but a mobile number
        /// selects SMS. At most one flag ends up true.
        /// </summary>
        public static void SetTanSendingMethod(TanLoginDialogViewModel viewModel, TanSendingMethod preferedSendingMethod, User user)
        {
            if (preferedSendingMethod == TanSendingMethod.Sms && !string.IsNullOrEmpty(user.Mobile))
            {
                viewModel.SendTanByMail = false;
                viewModel.SendTanBySms = true;
                return;
            }

            if (preferedSendingMethod == TanSendingMethod.Email && !string.IsNullOrEmpty(user.EMail))
            {
                viewModel.SendTanByMail = true;
                viewModel.SendTanBySms = false;
                return;
            }

            if (!string.IsNullOrEmpty(user.Mobile))
            {
                viewModel.SendTanByMail = false;
                viewModel.SendTanBySms = true;
                return;
            }

            if (!string.IsNullOrEmpty(user.EMail))
            {
                viewModel.SendTanByMail = true;
                viewModel.SendTanBySms = false;
                return;
            }

            viewModel.SendTanByMail = false;
            viewModel.SendTanBySms = false;
        }
    }
}
