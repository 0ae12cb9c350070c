namespace ELNOVAN.UI.Banking.Commands.Hausbank
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.Common.Localization;
    using ELNOVAN.Common.Management;
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;

    /// <summary>
    /// Command to set a hausbank as default.
    /// </summary>
    public class SetDefaultHausbankCommand : BaseAsyncCommand
    {
        /// <summary>
        /// The _end action.
        /// </summary>
        private readonly Action<Hausbank> endAction;

        /// <summary>
        /// The banking view model
        /// </summary>
        private readonly BankingViewModel bankingViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetDefaultHausbankCommand" /> class.
        /// </summary>
        /// <param name="bankingViewModel">The banking view model.</param>
        /// <param name="endAction">The end action.</param>
        public SetDefaultHausbankCommand(BankingViewModel bankingViewModel, Action<Hausbank> endAction = null)
        {
            this.bankingViewModel = bankingViewModel;
            this.endAction = endAction;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            // Any Hausbank is accepted; whether it becomes the default depends on its IsDefault
            // flag.
            return parameter is Hausbank;
        }

        /// <summary>
        /// Executes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task ExecuteAsync(object parameter)
        {
            Hausbank hausbank = parameter as Hausbank;
            CP.Management.Management cp = new CP.Management.Management();
            // A house bank marked as default becomes the tenant-wide default; an unmarked one
            // clears it only when it held it so far, so saving another house bank leaves it.
            if (this.CanExecute(parameter) && (hausbank.IsDefault || cp.GetMandantSettings(SecurityUserCache.Current)
                    .GetStringValue(MandantSettingStrings.DefaultHausbank) == hausbank.HausbankID.ToString()))
            {
                List<MandantSetting> mandantSettingsList = new List<MandantSetting>();

                var mandantSetting = new MandantSetting
                {
                    Key = MandantSettingStrings.DefaultHausbank,
                    Value = hausbank.IsDefault ? hausbank.HausbankID.ToString() : null,
                    MandantID = SecurityUserCache.Current.CurrentMandantID
                };

                mandantSettingsList.Add(mandantSetting);
                await cp.SaveMandantSettingsAsync(mandantSettingsList, SecurityUserCache.Current);
            }

            // Runs even when the parameter was not a Hausbank, so the end action may receive null.
            endAction?.Invoke(parameter as Hausbank);
            // The QR code is regenerated after the setting is saved, as it depends on the default
            // house bank.
            bankingViewModel?.GenerateQrCode();
        }
    }
}
