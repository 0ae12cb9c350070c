/*
 * Code-behind for a statement grid. It follows DataContext changes to subscribe to the view
 * model's Initialized event. When that event fires with a selected statement, the grid gets focus
 * and the selection moves to the next statement by date. Selection is scrolled into view
 * asynchronously, with limited retries. Double-click and Return both run EditTransactionCommand,
 * and a second grid's selection is copied into SelectedAccountEntries.
 */
namespace ELNOVAN.UI.Banking.Views.Kontoabgleich
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;
	using ELNOVAN.Common.Banking;
	using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.GridView;

	public partial class KontoabgleichView
	{
		public KontoabgleichView()
		{
			this.InitializeComponent();
			this.DataContextChanged += this.KontoabgleichView_DataContextChanged;			
		}

		private void KontoabgleichView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The handler is detached from the old view model before it is attached to the new
			// one, so a replaced view model no longer drives this view.
			var oldViewModel = e.OldValue as KontoabgleichViewModel;
			if (oldViewModel != null)
			{
				oldViewModel.Initialized -= this.ViewModelOnInitialized;
			}

			var viewModel = e.NewValue as KontoabgleichViewModel;
			if (viewModel != null)
			{
				viewModel.Initialized += this.ViewModelOnInitialized;
			}
		}

		private void ViewModelOnInitialized(object sender, EventArgs e)
		{
			var viewModel = sender as KontoabgleichViewModel;
			if (viewModel != null)
			{
				if (viewModel.SelectedKontoabgleich != null)
				{
					this.KontoabgleichRadGridView.Focus();
					Keyboard.Focus(this.KontoabgleichRadGridView);

					// Removing before adding keeps a single IsEnabledChanged subscription even
					// when Initialized fires repeatedly.
					this.KontoabgleichRadGridView.IsEnabledChanged -= this.KontoabgleichRadGridViewOnIsEnabledChanged;
					this.KontoabgleichRadGridView.IsEnabledChanged += this.KontoabgleichRadGridViewOnIsEnabledChanged;

					var currentListItem = this.KontoabgleichRadGridView.Items.OfType<Kontoauszug>()
						.FirstOrDefault(k => k.KontoauszugID == viewModel.SelectedKontoabgleich.KontoauszugID);

					if (currentListItem != null)
					{
						// Get next item after current element
						var listItems = this.KontoabgleichRadGridView.Items.OfType<Kontoauszug>().OrderBy(k => k.TransactionDate).ThenBy(k => k.CreateTS).ToList();
						var index = listItems.IndexOf(currentListItem);
						// On the last item the index stays unchanged, so the current item is
						// selected again. With three items and the current one at index 2, index 2
						// is used.
						if (index < listItems.Count - 1)
						{
							index++;
						}

						var nextListItem = listItems[index];
						if (nextListItem != null)
						{
							this.SelectListItem(nextListItem);
						}
					}
				}
			}
		}

		private void KontoabgleichRadGridViewOnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Focus is queued on the dispatcher at Input priority instead of being set directly.
			// The handler then detaches itself, so it acts once per Initialized.
			if ((bool)e.NewValue == true && this.KontoabgleichRadGridView != null)
			{
				this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
				{
					this.KontoabgleichRadGridView.Focus();
					Keyboard.Focus(this.KontoabgleichRadGridView);
				}));

				this.KontoabgleichRadGridView.IsEnabledChanged -= this.KontoabgleichRadGridViewOnIsEnabledChanged;
			}
		}

		private void SelectListItem(Kontoauszug currentListItem)
		{
			this.KontoabgleichRadGridView.SelectedItem = currentListItem;
			if (currentListItem != null)
			{
				this.ScrollIntoView(currentListItem);
				this.KontoabgleichRadGridView.Focus();
			}
		}

		private void ScrollIntoView(Kontoauszug currentItem, int retry = 0)
		{
			// The grid's SelectedItem is scrolled, not currentItem. currentItem only serves to
			// find the item again by KontoauszugID.
			this.KontoabgleichRadGridView.ScrollIntoViewAsync(
				this.KontoabgleichRadGridView.SelectedItem,
				(r) =>
				{
					var gridViewRow = r as GridViewRow;
					if (gridViewRow != null)
					{
						gridViewRow.IsCurrent = true;
						gridViewRow.Focus();
					}

					// After a successful scroll, the current cell becomes the first column of the
					// selected item.
					this.KontoabgleichRadGridView.CurrentCellInfo = new GridViewCellInfo(
						this.KontoabgleichRadGridView.SelectedItem,
						this.KontoabgleichRadGridView.Columns[0]);
				},
				() =>
				{
					// Failure callback: it reselects the item with the same KontoauszugID from the
					// current Items and tries again. Since retry runs from 0 to 4, there are at
					// most five retries. If the item is no longer present, retrying stops.
					if (retry < 5)
					{
						var newCurrentItem = this.KontoabgleichRadGridView.Items.OfType<Kontoauszug>()
							.FirstOrDefault(k => k.KontoauszugID == currentItem.KontoauszugID);

						if (newCurrentItem != null)
						{
							this.KontoabgleichRadGridView.SelectedItem = newCurrentItem;
							this.ScrollIntoView(currentItem, ++retry);
						}
					}
				});
		}

		private void Control_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			this.ExecuteSelectedTransaction();
		}

		private void KontoabgleichRadGridView_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				this.ExecuteSelectedTransaction();
				// Marking Return as handled stops the event from being routed any further.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Mirrors the bookings selected in the grid into the view model, which links and unlinks them.
		/// </summary>
		private void OnAccountEntriesSelectionChanged(object sender, SelectionChangeEventArgs e)
		{
			if (this.DataContext is KontoabgleichViewModel viewModel)
			{
				// The collection is rebuilt from the grid's whole current selection each time,
				// rather than from the added and removed delta.
				viewModel.SelectedAccountEntries.Clear();
				foreach (var entry in this.gridView.SelectedItems.OfType<ELNOVAN.Common.Interfaces.IBooking>())
				{
					viewModel.SelectedAccountEntries.Add(entry);
				}
			}
		}

		private void ExecuteSelectedTransaction()
		{
			var viewModel = this.DataContext as KontoabgleichViewModel;
			if (viewModel != null)
			{
				// The null-conditional call skips execution when no command is set. CanExecute is
				// not checked here.
				viewModel.EditTransactionCommand?.Execute(null);
			}
		}
	}
}
