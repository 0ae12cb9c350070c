/*
 * Final step of creating a bank contract. Activation builds Save and Cancel menu entries, then
 * takes step two's edit page. If that page has no current page, it is used as is. Otherwise the
 * files chosen in it are uploaded, the page is sent to continue the edit, and if the answer holds
 * another page, the flow returns to step two with that page. Save sends the contract, metadata and
 * token to finish. A ready or init-ack state returns to the hausbank view showing the new
 * contract; any other state shows an alert.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ELNOVAN.CP.Banking;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Hausbank;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.BankContract
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class CreateBankContractStepThreeViewModel : BankContractStepThreeViewModelBase
    {
        public CreateBankContractStepThreeViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();
            ActivateAsync();
        }

        private async Task ActivateAsync()
        {
            BankingViewModel.IsBusy = true;

            EditPage = null;
            // One client instance serves the continue call below and is also captured by the Save
            // command.
            ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();
            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuSave, new RelayCommand(async p =>
            {
                BankingViewModel.IsBusy = true;
                InitStateDTO result;
                try
                {
                // Any exception from the finish call becomes Failed, so the user sees the alert
                // instead of an unhandled error.
                result = await banking.FinishEditContractAsync(SecurityUserCache.Current, EditPage.Contract, EditPage.MetaData, Token);
                }
                catch (Exception)
                {
                    result = InitStateDTO.Failed;
                }
                finally
                {
                    BankingViewModel.IsBusy = false;
                }
                // Only these three states count as success. For example, Failed, whether from the
                // service or the catch above, goes to the alert.
                if (result == InitStateDTO.Ready || result == InitStateDTO.State1InitAck || result == InitStateDTO.State2InitAck)
                {
                    EditHausbankViewModelBase.ReturnToLastHausbankView(BankingViewModel, EditPage.Contract.Id, EditPage.Contract.Description);
                }
                else
                {
                    DialogService.Current.Alert(BankingLocalization.CouldNotCreateContract, BankingLocalization.CouldNotCreateContractTitle);
                }

            })));

            // Cancel switches straight to the hausbank overview without calling the service.
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Cancel, new RelayCommand(p => { BankingViewModel.BankingViewType = BankingViewType.HausbankOverview; })));

            try
            {
                // Step two had no page to fill: its answer already holds what Save sends.
                if (BankingViewModel.CreateBankContractStepTwoViewModel.EditPage.CurrentPage == null)
                {
                    EditPage = BankingViewModel.CreateBankContractStepTwoViewModel.EditPage;
                    return;
                }

                // Uploads run before the continue call, so each upload field carries its
                // FileStoreId when step two's page is sent.
                await TransmitFilesAsync(BankingViewModel.CreateBankContractStepTwoViewModel.EditPage.CurrentPage.Items);

                EditMetaDataPageDTO editMetaDataPageDto = await banking.ContinueEditContractAsync(SecurityUserCache.Current,
                    BankingViewModel.CreateBankContractStepTwoViewModel.EditPage, Token);
                EditPage = editMetaDataPageDto;
                // Another page means the service wants more input. Step two shows it, and setting
                // ShouldCreateContract to false stops step two from creating a fresh contract on
                // activation.
                if (editMetaDataPageDto.CurrentPage != null)
                {
                    BankingViewModel.CreateBankContractStepTwoViewModel.ShouldCreateContract = false;
                    BankingViewModel.CreateBankContractStepTwoViewModel.EditPage = editMetaDataPageDto;
                    BankingViewModel.BankingViewType = BankingViewType.CreateBankContractStepTwo;
                }
            }
            catch (Exception)
            {
                // Covers failures in the uploads and the continue call alike; EditPage then stays
                // as it was set before the failure.
                DialogService.Current.Alert(BankingLocalization.CouldNotCreateContract, BankingLocalization.CouldNotCreateContractTitle);
            }
            finally
            {
                BankingViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Walks the items depth first, descending into groups, and uploads every file upload field
        /// it meets. For example, a group holding a group with one upload field leads to one
        /// upload. A null id from the service leaves that field's FileStoreId unchanged.
        /// </summary>
        public async Task TransmitFilesAsync(MetaDataBaseDTO[] items)
        {

            foreach (var metaDataBaseDto in items)
            {
                var metaDataGroupDto = metaDataBaseDto as MetaDataGroupDTO;
                if (metaDataGroupDto != null)
                {
                    await TransmitFilesAsync(metaDataGroupDto.Items);
                }

                var fileUpload = metaDataBaseDto as MetaDataFileUploadDTO;
                if (fileUpload != null)
                {
                    ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();
                    // Used only for the name part: a path ending in statement.pdf is uploaded
                    // under the name statement.pdf.
                    FileInfo fileInfo = new FileInfo(fileUpload.FileName);
                    // The whole file is read into memory. A missing file throws here, and the
                    // exception reaches the catch in ActivateAsync.
                    var byteArray = File.ReadAllBytes(fileUpload.FileName);
                    Guid? fileStoreId = await banking.UploadFileAsync(SecurityUserCache.Current, fileInfo.Name,
                        byteArray);
                    if (fileStoreId != null)
                    {
                        fileUpload.FileStoreId = (Guid)fileStoreId;
                    }
                }
            }
        }
    }
}
