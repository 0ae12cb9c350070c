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
    /// <summary>
    /// Grid column that renders a delete button per mapping row.
    /// </summary>
    public class MyButtonColumn : GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Reuses the button when the cell is recycled; the command then still refers to the
            // item it was first built for.
            RadButton button = cell.Content as RadButton;

            MwstCodeZuordnung item = dataItem as MwstCodeZuordnung;

            RadGridView rG = FindParent<RadGridView>(cell);
            if (rG != null)
            {

                var viewModel = rG.DataContext as EinstellungenViewModel;

                if (button == null && item != null && viewModel != null)
                {
                    button = new RadButton();
                    button.Content = TaltanorLocalization.DeleteButton;
                    button.CommandParameter = item;
                    button.Command = new RelayCommand(p =>
                    {
                        viewModel.MwstCodeZuordnungList.Remove(item);

                        // When the last mapping of a supplier VAT code is deleted, an empty
                        // placeholder with the same supplier data is added so that code stays in
                        // the grid.
                        if(!viewModel.MwstCodeZuordnungList.Any(m => m.TaltanorMwst == item.TaltanorMwst))
                        {
                            var model = new MwstCodeZuordnung
                            {
                                TaltanorMwst = item.TaltanorMwst,
                                TaltanorMwstDescriptionDe = item.TaltanorMwstDescriptionDe,
                                TaltanorMwstDescriptionFr = item.TaltanorMwstDescriptionFr,
                                TaltanorMwstNetto = item.TaltanorMwstNetto,
                                TaltanorMwstNr = item.TaltanorMwstNr,
                                TaltanorMwstSatz = item.TaltanorMwstSatz,
                                Sprache = item.Sprache
                            };
                            model.Init();
                            viewModel.MwstCodeZuordnungList.Add(model);
                        }
                    }, null);
                }
            }

            return button;
        }

        /// <summary>
        /// Walks the visual tree upward; returns null when no ancestor of type T exists.
        /// </summary>
        public static T FindParent<T>(DependencyObject child)
            where T : DependencyObject
        {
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
