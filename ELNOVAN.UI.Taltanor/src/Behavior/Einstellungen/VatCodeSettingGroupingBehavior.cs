/*
 * Attached property that, when set to true on a RadGridView, groups its MwstCodeZuordnung rows by
 * Taltanor VAT code and display name. Setting it creates a behavior instance bound to that grid.
 * The instance subscribes to the grid's Grouping event and adds a custom group descriptor whose
 * DisplayContent is "VatCode". The handler then swaps any column grouping the user drops in for
 * that descriptor, and removes the descriptor from the grid when the user removes the VatCode
 * group.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using ELNOVAN.Common.Taltanor;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace ELNOVAN.UI.Taltanor.Behavior.Einstellungen
{
    public class VatCodeSettingGroupingBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(VatCodeSettingGroupingBehavior),
                new PropertyMetadata(OnIsEnabledPropertyChanged));

        private readonly RadGridView grid;
        public VatCodeSettingGroupingBehavior(RadGridView grid)
        {
            this.grid = grid;
        }

        public static void SetIsEnabled(DependencyObject dependencyObject, bool enabled)
        {
            dependencyObject.SetValue(IsEnabledProperty, enabled);
        }

        public static bool GetIsEnabled(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsEnabledProperty);
        }

        private static void OnIsEnabledPropertyChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs e)
        {
            var grid = dependencyObject as RadGridView;
            // Only a change to true on a RadGridView attaches a behavior; other targets and false
            // values are ignored.
            if (grid != null && (bool)e.NewValue)
            {
                var behavior = new VatCodeSettingGroupingBehavior(grid);
                behavior.Attach();
            }
        }

        private void Attach()
        {
            if (this.grid != null)
            {
                this.grid.Grouping += Grouping;
                this.AddCustomGroupDescriptors();
            }
        }

        private void AddCustomGroupDescriptors()
        {

            var groupDescriptors = this.grid.GroupDescriptors;
                var groupDescriptor = new GroupDescriptor<MwstCodeZuordnung, string, int>();
                // Example: TaltanorMwst 2 with display name "Normal" is grouped under "2 Normal".
                // Sorting compares these strings, so "10 …" comes before "2 …".
                groupDescriptor.GroupingExpression = m => m.TaltanorMwst + " " + m.TaltanorMwstDisplayName;
                // The handler below searches for this "VatCode" marker to find the descriptor.
                groupDescriptor.DisplayContent = "VatCode";
                groupDescriptor.SortDirection = ListSortDirection.Ascending;
                groupDescriptors.Add(groupDescriptor);
        }

        private void Grouping(object sender, GridViewGroupingEventArgs e)
        {
            if (e.Action == GroupingEventAction.Place)
            {
                // A dropped column grouping is always cancelled, and the custom descriptor is
                // added in its place unless one is already present.
                if (e.GroupDescriptor is ColumnGroupDescriptor)
                {
                    e.Cancel = true;
                    // Comparing with (object)"VatCode" compares references; it matches because
                    // both sides use the same interned string literal.
                    if (grid.GroupDescriptors.OfType<GroupDescriptorBase>()
                        .Where(d => d.DisplayContent == (object)"VatCode").Any())
                    {
                        return;
                    }

                    AddCustomGroupDescriptors();
                }
            }
            else if (e.Action == GroupingEventAction.Remove)
            {
                var groupDescriptorBase = e.GroupDescriptor as GroupDescriptorBase;
                GroupDescriptorBase foundGroupD = null;
                // Only removing a VatCode descriptor leads to a removal here; the match found in
                // the grid's collection is the one removed.
                if (groupDescriptorBase != null && groupDescriptorBase.DisplayContent == (object)"VatCode")
                {
                    foundGroupD = this.grid.GroupDescriptors.OfType<GroupDescriptorBase>()
                        .Where(d => d.DisplayContent == (object)"VatCode").FirstOrDefault();
                }

                if (foundGroupD != null)
                {
                    this.grid.GroupDescriptors.Remove(foundGroupD);
                }
            }
        }

    }
}
