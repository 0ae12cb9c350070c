/*
 * Bindable node of a side menu tree that holds a name, child items, and selection, expansion and
 * visibility flags. Unless suppressExecute is passed, the constructor subscribes to the item's own
 * PropertyChanged so that selecting the item runs its Action. Only subclasses can assign Action.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows.Input;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Common.Base
{
    public abstract class SideMenuItemBase :
        BindableBase
    {
        private string name;
        private readonly ObservableCollection<SideMenuItemBase> subItems = new ObservableCollection<SideMenuItemBase>();
        private ICommand action;
        private bool isSelected;
        private bool isExpanded;
        /// <summary>
        /// Items start visible; the selection and expansion flags start false.
        /// </summary>
        private bool isVisible = true;

        protected SideMenuItemBase(string name, bool suppressExecute = false)
        {
            Name = name;
            if (!suppressExecute)
            {
                PropertyChanged += (sender, args) =>
                {
                    // Only IsSelected notifications matter, and only when the new value is true.
                    // Deselecting runs nothing, and assigning Action to an item that is already
                    // selected does not run it.
                    if ((args.PropertyName == GetPropertyName(() => IsSelected)))
                    {
                        if (IsSelected && Action != null && Action.CanExecute(null))
                        {
                            // The command always receives null as its parameter, matching the
                            // CanExecute check above.
                            Action.Execute(null);
                        }
                    }
                };
            }
        }

        public string Name
        {
            get { return name; }
            set { Set(() => Name, ref name, value); }
        }

        public ObservableCollection<SideMenuItemBase> SubItems => subItems;

        public bool IsSelected
        {
            get { return isSelected; }
            set { Set(() => IsSelected, ref isSelected, value); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { Set(() => IsExpanded, ref isExpanded, value); }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { Set(() => IsVisible, ref isVisible, value); }
        }

        public ICommand Action
        {
            get { return action; }
            protected set { Set(() => Action, ref action, value); }
        }
    }
}
