/*
 * Describes one menu entry as a tree node: each MenuViewModel holds a header, optional command and
 * tooltip, separator and checkable flags, a check state, a tag and child entries of the same type.
 * The constructor seeds everything except Tag and SubItems. ToolTip, IsSeparator and IsCheckable
 * have private setters, so after construction only Header, Command, Tag, IsChecked and the
 * children can change.
 */
using ELNOVAN.Common;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ELNOVAN.UI.Common.ViewModels
{
    public class MenuViewModel : BindableBase
    {
		/// <summary>
		/// Created once and exposed without a setter, so callers add or remove children but never
		/// replace the collection itself.
		/// </summary>
		private readonly ObservableCollection<MenuViewModel> _subItems =
		new ObservableCollection<MenuViewModel>();

		public MenuViewModel(string header, ICommand command = null,
		string toolTip = null,
		bool isSeparator = false,
		bool isCheckable = false,
		bool isChecked = false)
		{
			this.Header = header;
			this.Command = command;
			this.ToolTip = toolTip;
			this.IsSeparator = isSeparator;
			this.IsCheckable = isCheckable;
			this.IsChecked = isChecked;
		}

		private bool isCheckable = false;
		private bool isChecked = false;
		private string header = null;
		public string Header
		{
			get
			{
				return this.header;
			}
			set
			{
				this.Set(() => this.Header, ref this.header, value);
			}
		}

		private ICommand _command = null;
		public ICommand Command
		{
			get
			{
				return this._command;
			}
			set
			{
				this.Set(() => this.Command, ref this._command, value);
			}
		}

		private string toolTip = null;
		public string ToolTip
		{
			get { return this.toolTip; }
			private set { this.Set(() => this.ToolTip, ref this.toolTip, value); }
		}

		private string tag = null;
		public string Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.Set(() => this.Tag, ref this.tag, value);
			}
		}

		public ObservableCollection<MenuViewModel> SubItems
		{
			get { return this._subItems; }
		}

		private bool isSeparator = false;
		public bool IsSeparator
		{
			get { return this.isSeparator; }
			private set { this.Set(() => this.IsSeparator, ref this.isSeparator, value); }
		}

		public bool IsCheckable
		{
			get { return this.isCheckable; }
			private set { this.Set(() => this.IsCheckable, ref this.isCheckable, value); }
		}

		public bool IsChecked
		{
			get
			{
				return this.isChecked;
			}
			set
			{
				// Unlike the other setters, this one calls the Set overload without a property
				// expression.
				Set(ref this.isChecked, value);
			}
		}
	}
}
