/*
 * Grid column whose cells hold a delete button for MwstCodeZuordnung rows. The button's command
 * removes its row from the list of the EinstellungenViewModel found through the grid's
 * DataContext. If no row with the same TaltanorMwst is left, it adds a fresh row carrying the
 * Taltanor fields, so that code stays listed. FindParent walks the visual tree upward from the
 * cell to reach the grid.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Taltanor.Localization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Taltanor.ViewModels.Einstellungen;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ELNOVAN.UI.Taltanor.Behavior.Einstellungen
{
    public class MyButtonColumn : GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Reuses the button when the cell is recycled; its command parameter is then set to the
            // item currently shown.
            RadButton button = cell.Content as RadButton;

            MwstCodeZuordnung item = dataItem as MwstCodeZuordnung;

            // Without a RadGridView ancestor no new button is built, and a recycled button only
            // gets its parameter updated.
            RadGridView grid = FindParent<RadGridView>(cell);
            if (grid != null)
            {

                var viewModel = grid.DataContext as EinstellungenViewModel;

                // A new button is built only when the cell has none and both the item and the view
                // model are known; otherwise the method may return null.
                if (button == null && item != null && viewModel != null)
                {
                    button = new RadButton();
                    button.Content = TaltanorLocalization.DeleteButton;
                    button.CommandParameter = item;
                    // The lambda captures viewModel, so the button keeps acting on the view model
                    // found when it was created.
                    button.Command = new RelayCommand(p =>
                    {
                        MwstCodeZuordnung row = p as MwstCodeZuordnung;
                        if (row == null)
                        {
                            return;
                        }

                        viewModel.MwstCodeZuordnungList.Remove(row);

                        // Example: two rows share TaltanorMwst 3, and deleting one adds nothing.
                        // Deleting the last row with 3 adds a replacement that copies the Taltanor
                        // fields and Sprache but none of the JalleroTwin fields.
                        if(!viewModel.MwstCodeZuordnungList.Any(m => m.TaltanorMwst == row.TaltanorMwst))
                        {
                            var model = new MwstCodeZuordnung
                            {
                                TaltanorMwst = row.TaltanorMwst,
                                TaltanorMwstDescriptionDe = row.TaltanorMwstDescriptionDe,
                                TaltanorMwstDescriptionFr = row.TaltanorMwstDescriptionFr,
                                TaltanorMwstNetto = row.TaltanorMwstNetto,
                                TaltanorMwstNr = row.TaltanorMwstNr,
                                TaltanorMwstSatz = row.TaltanorMwstSatz,
                                Sprache = row.Sprache
                            };
                            // Init is called before the row is added, as the load command does for
                            // each loaded row.
                            model.Init();
                            viewModel.MwstCodeZuordnungList.Add(model);
                        }
                    }, null);
                }
            }

            if (button != null)
            {
                button.CommandParameter = item;
            }

            return button;
        }

        public static T FindParent<T>(DependencyObject child)
            where T : DependencyObject
        {
            // Recursion stops at the first ancestor of type T, or returns null at the root; the
            // child itself is never tested.
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            if (parentObject is T parent)
            {
                return parent;
            }

            return FindParent<T>(parentObject);
        }
    }
}
