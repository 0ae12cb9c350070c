/*
 * Loads the financial institutions for the current user and lets the user choose a partner, then
 * one of its protocols, then an authentication method, with each choice refilling the lists below
 * it. Activation sets the busy flag and rebuilds the menu with Next and Cancel. It then resets
 * every selection and list and awaits the load. The partners are added sorted, and the token that
 * came with them is kept. The chained choice runs through this object's own PropertyChanged event:
 * choosing a partner fills the protocols and selects the first one, and that selection fills the
 * authentication methods. NextAction does nothing here; subclasses override it to move on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.CP.Banking;
using ELNOVAN.Common.Banking.ClxNova;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Banking.ViewModels.Hausbank;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Windows.Diagrams.Core;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    public abstract class BankContractStepOneViewModelBase : BankingViewModelBase
    {
        private PartnerDTO selectedPartner;

        private PartnerProtocolDTO selectedProtocol;

        private AuthenticationMethodDTO selectedAuth;

        private readonly ObservableCollection<PartnerDTO> partnerList = new ObservableCollection<PartnerDTO>();

        private readonly ObservableCollection<PartnerProtocolDTO> protocolList = new ObservableCollection<PartnerProtocolDTO>();

        private readonly ObservableCollection<AuthenticationMethodDTO> authList = new ObservableCollection<AuthenticationMethodDTO>();

        /// <summary>
        /// Result of the last load, or null before it finishes. The protocol handler looks up each
        /// auth mode key in its AuthMethodList, so the handler depends on this field.
        /// </summary>
        private ExtendedPartnerAndProtocolsDto data;

        /// <summary>
        /// Comes from the loaded data; subclasses pass it to the later steps.
        /// </summary>
        private string token;

        protected BankContractStepOneViewModelBase(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {

        }

        public ObservableCollection<PartnerDTO> PartnerList => partnerList;

        public PartnerDTO SelectedPartner
        {
            get { return selectedPartner; }
            set { Set(ref selectedPartner, value); }
        }

        public ObservableCollection<PartnerProtocolDTO> ProtocolList => protocolList;

        public PartnerProtocolDTO SelectedProtocol
        {
            get { return selectedProtocol; }
            set { Set(ref selectedProtocol, value); }
        }

        public ObservableCollection<AuthenticationMethodDTO> AuthList => authList;

        public AuthenticationMethodDTO SelectedAuth
        {
            get { return selectedAuth; }
            set { Set(ref selectedAuth, value); }
        }

        public string Token
        {
            get { return token; }
            set { Set(ref token, value); }
        }

        public override void Activated()
        {
            base.Activated();
            ActivateAsync();
        }

        protected virtual async Task ActivateAsync()
        {
            BankingViewModel.IsBusy = true;
            SecurityUserCache.Current.CurrentActionName = BankingLocalization.CreateBankContract;

            // The partner to protocol to authentication cascade in OnPropertyChanged only runs
            // once this handler is attached.
            PropertyChanged += OnPropertyChanged;
            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Next, new RelayCommand(p =>
            {
                NextAction();
            }, p => SelectedProtocol != null && SelectedPartner != null && SelectedAuth != null)));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Cancel, new RelayCommand(p => EditHausbankViewModelBase.ReturnToLastHausbankView(BankingViewModel))));

            // Choices are cleared before the lists, so a new visit does not start with a choice
            // left over from the last one.
            SelectedProtocol = null;
            SelectedPartner = null;
            SelectedAuth = null;
            Token = null;
            PartnerList.Clear();
            ProtocolList.Clear();
            AuthList.Clear();
            // The finally clears the busy flag even when the load throws, and in that case the
            // lines after it do not run.
            try
            {
                data = await new ELNOVAN.CP.Banking.Banking().LoadFinancialInstitutionsAsync(SecurityUserCache.Current);
            }
            finally
            {
                BankingViewModel.IsBusy = false;
            }
            // Sorted by Name, then City: two partners with the same name appear in the order of
            // their cities. If data is null, the list stays empty.
            data?.PartnerList.OrderBy(p => p.Name).ThenBy(p => p.City).ForEach(PartnerList.Add);

            Token = data?.Token;
            BankingViewModel.IsBusy = false;
        }

        protected virtual void NextAction()
        {

        }

        /// <summary>
        /// Reacts only to SelectedPartner and SelectedProtocol changes. Every other property change
        /// passes through it with no effect.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == nameof(SelectedPartner))
            {
                ProtocolList.Clear();
                AuthList.Clear();

                if (SelectedPartner != null)
                {
                    SelectedPartner.Protocols.ForEach(ProtocolList.Add);
                    // Selecting the first protocol raises a SelectedProtocol change, which
                    // re-enters this handler and fills AuthList. A partner with no protocols sets
                    // the selection to null, so AuthList stays empty.
                    SelectedProtocol = ProtocolList.FirstOrDefault();
                }

            }

            if (propertyChangedEventArgs.PropertyName == nameof(SelectedProtocol))
            {

                AuthList.Clear();

                if (SelectedProtocol != null)
                {
                    List<AuthenticationMethodDTO> authenticationMethodDtOs = new List<AuthenticationMethodDTO>();

                    // Each auth mode pairs a type key with a display name. The matching entry of
                    // data.AuthMethodList takes that name and is listed. A key with no matching
                    // entry is skipped and never shown.
                    foreach (var dataAuthMode in SelectedProtocol.AuthModes)
                    {
                        var selectedData = data.AuthMethodList.FirstOrDefault(it => it.Type == dataAuthMode.Key);
                        if (selectedData != null)
                        {
                            selectedData.Name = dataAuthMode.Value;
                            authenticationMethodDtOs.Add(selectedData);
                        }
                    }
                    // Sorted after renaming, so the order follows the names this protocol gives.
                    authenticationMethodDtOs.OrderBy(a => a.Name).ForEach(AuthList.Add);

                }

            }
        }
    }
}
