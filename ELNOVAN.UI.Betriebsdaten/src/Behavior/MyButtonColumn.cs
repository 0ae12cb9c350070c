/*
 * Adds a delete button to each land-use row of a Telerik grid. CreateCellElement builds a button
 * only when the row item is a LandUseTableItem and the enclosing RadGridView's DataContext is an
 * EditableLandUseItem; if either is missing, it returns null and the cell shows no button. A click
 * sets the busy flag and commits any pending row edit. It then deletes a stored detail through the
 * service and either removes the row from the view model's BodennutzungDetails or shows an alert.
 * FindParent climbs the visual tree to reach that grid.
 */
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using log4net;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using ELNOVAN.UI.Betriebsdaten.Model.LandUse;

namespace ELNOVAN.UI.Betriebsdaten.Behavior
{
    public class MyButtonColumn : GridViewColumn
    {
        #region Others

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Cells are reused, so an existing button is not rebuilt; its command parameter is set
            // to the row now shown.
            var button = cell.Content as RadButton;

            if (button == null)
            {
                // The view model and grid are captured by the command's lambda, so a button keeps
                // acting on the grid it was first built in.
                var deleteableItem = dataItem as LandUseTableItem;

                var grid = FindParent<RadGridView>(cell);
                if (grid != null && cell.Content == null && button == null && deleteableItem != null)
                {
                    var dataContext = grid.DataContext;
                    var viewModel = dataContext as EditableLandUseItem;
                    if (viewModel != null)
                    {
                        button = new RadButton();
                        button.Content = BetriebsdatenLocalization.Delete;

                        button.CommandParameter = deleteableItem;
                        // A read-only row still gets a button, but the button is disabled.
                        button.IsEnabled = !deleteableItem.IsReadOnly;

                        button.Command = new RelayCommand(async (p) =>
                        {
                            viewModel.ViewModel.BetriebsdatenViewModel.IsBusy = true;
                            // The row whose button was clicked is the one deleted.
                            var item = p as LandUseTableItem;

                            if (item != null)
                            {
                                // SuppressSaving is set on the row before its pending edit is
                                // committed, so it is already in effect during the commit.
                                item.SuppressSaving = true;
                                if (grid.RowInEditMode != null)
                                {
                                    grid.CommitRowEdit(grid.RowInEditMode);
                                }

                                // A row whose detail is null or IsNew was never stored, so
                                // deletionReady starts as true and the row is only removed
                                // locally. A stored detail needs the service to return true.
                                var deletionReady = item.BodennutzungDetail?.IsNew ?? true;
                                if (item.BodennutzungDetail != null && !item.BodennutzungDetail.IsNew)
                                {
                                    try
                                    {
                                        deletionReady = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().DeleteBodennutzungDetailAsync(SecurityUserCache.Current, item.BodennutzungDetail);
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception is logged and counted as a failed deletion,
                                        // so the user sees the alert and the row stays.
                                        LogManager.GetLogger(typeof(MyButtonColumn)).Error(ex);
                                        deletionReady = false;
                                    }
                                }
                                // The busy flag is cleared before the row is removed or the alert
                                // is shown, on both result paths.
                                viewModel.ViewModel.BetriebsdatenViewModel.IsBusy = false;
                                if (deletionReady)
                                {
                                    viewModel.BodennutzungDetails.Remove(item);
                                }
                                else
                                {
                                    ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(BetriebsdatenLocalization.LandUseItemCannotBeDeletedDescription, BetriebsdatenLocalization.LandUseItemCannotBeDeletedTitle);
                                }

                            }
                            else
                            {
                                // This clears the busy flag when the parameter is not a
                                // LandUseTableItem, because nothing else runs in that case.
                                viewModel.ViewModel.BetriebsdatenViewModel.IsBusy = false;
                            }
                        }, null);
                    }
                }
            }
            else
            {
                button.CommandParameter = dataItem as LandUseTableItem;
            }

            return button;
        }

        /// <summary>
        /// Returns the nearest ancestor of type T, starting from the parent, so the child itself is
        /// never matched. Returns null once the visual root is passed.
        /// </summary>
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            if (parent == null)
                return null;

            T typedParent = parent as T;
            if (typedParent != null)
                return typedParent;

            return FindParent<T>(parent);
        }

        #endregion Others
    }
}
