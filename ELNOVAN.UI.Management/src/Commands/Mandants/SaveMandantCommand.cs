/*
 * Saves the client being edited and then its settings. It also updates the session and the view
 * from the record the server returns. The user and group selection is first copied onto the
 * client. The settings are saved only when the returned record has no errors, and each setting
 * carries the server's client ID. A record with errors goes back into the edit form, which stays
 * open. A successful save may replace the session's current client and then switches to the client
 * overview. Exceptions are logged and shown in an alert, and the busy flag is cleared in every
 * case.
 */
using System;
using log4net;
using System.Reflection;
using System.Collections.Generic;
using ELNOVAN.Common;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using ELNOVAN.UI.Management.Views.Mandanten;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using System.Windows;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class SaveMandantCommand : BaseAsyncCommand
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private EditMandantViewModelBase viewModel;

        public SaveMandantCommand(EditMandantViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        public async override Task ExecuteAsync(object parameter)
        {
            try
            {
                viewModel.ManagementViewModel.IsBusy = true;

                #region Init

                Mandant mandant = null;
                Mandant savedMandant = null;
                mandant = viewModel.EditMandant;
                // IsNew is read before the save, because the session update below needs to know
                // whether this was a new client after the server has returned its record.
                bool isNew = mandant.IsNew;

                #endregion

                if (CanExecute(parameter))
                {
                    var selectedUsers = viewModel.SelectedUsers;
                    // The client's user list is rebuilt from the form's selection, so users
                    // deselected in the form are removed and none are added twice.
                    mandant.Users.Clear();
                    foreach (User us in selectedUsers)
                    {
                        mandant.Users.Add(us);
                    }
                    // A new list is built so the client does not share the view model's selection
                    // collection.
                    mandant.UserGroups = new List<UserGroup>(viewModel.SelectedUserGroups);

                    #region Save Mandant
                    var management = new CP.Management.Management();

                    List<MandantSetting> msList;
                    if (viewModel.EditMandant != null)
                    {
                        if (mandant.IsNew)
                        {
                            // For a new client, the number is checked against existing clients
                            // first and an alert names the number if it is already taken.
                            bool isNewNumber = await management.IsNewMandantNumberAsync(SecurityUserCache.Current, mandant.MandantNumber);
                            if (!isNewNumber)
                            {
                                DialogService.Current.Alert(string.Format(ManagementLocalization.NotNewMandantNumberText, mandant.MandantNumber), ManagementLocalization.NotNewMandantNumberTitle);
                            }
                        }
                        savedMandant = await management.SaveMandantAsync(mandant, SecurityUserCache.Current);
                        // Settings are written only when the server accepted the client. They take
                        // the server's MandantID, which for a new client exists only after this
                        // save.
                        if (!savedMandant.HasErrors)
                        {
                            #region Save Mandant Settings

                            msList = new List<MandantSetting>();
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.Sprache,
                                Value = mandant.Sprache,
                                MandantID = savedMandant.MandantID
                            });
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.ShowCostUnit,
                                Value = mandant.ShowCostUnit.ToString(),
                                MandantID = savedMandant.MandantID
                            });
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.VatMethod,
                                Value = mandant.VatMethod.ToString(),
                                MandantID = savedMandant.MandantID
                            });
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.VatRounding,
                                Value = mandant.VatRounding.ToString(),
                                MandantID = savedMandant.MandantID
                            });

                            // The two path settings are added only when a path was entered, so an
                            // empty path produces no entry in the list sent to the server.
                            if (!string.IsNullOrEmpty(viewModel.AtePath))
                            {
                                msList.Add(new MandantSetting()
                                {
                                    Key = MandantSettingStrings.AtePath,
                                    Value = viewModel.AtePath,
                                    MandantID = savedMandant.MandantID
                                });
                            }
                            if (!string.IsNullOrEmpty(viewModel.WinBizPath))
                            {
                                msList.Add(new MandantSetting()
                                {
                                    Key = MandantSettingStrings.WinBiz9ImportPath,
                                    Value = viewModel.WinBizPath,
                                    MandantID = savedMandant.MandantID
                                });
                            }

                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.AteBetriebsdaten,
                                Value = viewModel.AteBetriebsdaten.ToString(),
                                MandantID = savedMandant.MandantID
                            });
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.AteTierregister,
                                Value = viewModel.AteTierregister.ToString(),
                                MandantID = savedMandant.MandantID
                            });
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.AteGrundstücke,
                                Value = viewModel.AteGrundstuecke.ToString(),
                                MandantID = savedMandant.MandantID
                            });
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.AteBodennutzung,
                                Value = viewModel.AteBodennutzung.ToString(),
                                MandantID = savedMandant.MandantID
                            });
                            msList.Add(new MandantSetting()
                            {
                                Key = MandantSettingStrings.AteDivisoren,
                                Value = viewModel.AteDivisoren.ToString(),
                                MandantID = savedMandant.MandantID
                            });

                            // All settings collected above go to the server in one call.
                            await management.SaveMandantSettingsAsync(msList, SecurityUserCache.Current);

                            #endregion
                            //We know that the save went well theis update the data so that we don't have to do a refresh.
                            savedMandant.ShowCostUnit = mandant.ShowCostUnit;
                            savedMandant.VatMethod = mandant.VatMethod;
                            savedMandant.VatRounding = mandant.VatRounding;

                        }
                    }

                    #endregion
                }
                // This is also reached when CanExecute is false; savedMandant is then null and
                // nothing below changes.
                Log.Info("Finished saving mandant. Execute Async Completed.");
                if (savedMandant != null)
                {
                    // On server errors, the returned record replaces the edited one so the form
                    // shows its errors and stays open. The finally block still clears the busy
                    // flag.
                    if (savedMandant.HasErrors)
                    {
                        viewModel.EditMandant = savedMandant;
                        return;
                    }
                    else
                    {
                        // Either condition makes the saved client current. Editing the session's
                        // own client keeps the session up to date, and a newly created client
                        // becomes the one the user works in.
                        if (SecurityUserCache.Current.CurrentMandantID == savedMandant.MandantID | isNew)
                        {
                            SecurityUserCache.Current.CurrentMandant = savedMandant;

                            if (isNew)
                            {
                                // A new client gets an account count of 0 in the session instead
                                // of a count loaded from the server.
                                SecurityUserCache.Current.AccountCount = 0;
                            }
                        }

                        viewModel.EditMandant = savedMandant;

                        // Switching to the overview list ends the edit after a successful save.
                        viewModel.ManagementViewModel.MainView = MainViewType.MandantOverviewList;
                    }
                }
            }
            catch (Exception exc)
            {

                // Logs and shows the outer and inner exception messages and stack traces. The
                // inner parts are empty when there is no inner exception.
                Log.Warn("Error while finished saving mandant. Message: " + exc.Message + ", InnerException: " + exc.InnerException?.Message + ", StackTrace: " + exc.StackTrace + "\nInner Exception StackTrace: " + exc.InnerException?.StackTrace);
                DialogService.Current.Alert(string.Format(ManagementLocalization.ExceptionWhenSavingMandant, exc.Message, exc.InnerException?.Message, exc.StackTrace), ManagementLocalization.ExceptionWhenSavingMandantTitle, true);
            }
            finally
            {
                viewModel.ManagementViewModel.IsBusy = false;
            }
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.EditMandant != null;
        }
    }
}
