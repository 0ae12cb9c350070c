/*
 * Pairs a value of any type with a display string; both are writable, and each setter routes
 * through the base class Set helper.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Common.Model
{
	public class GenericItemModel<T> : BindableBase
	{
		private T itemValue;
		public T ItemValue
		{
			get
			{
				return this.itemValue;
			}

			set
			{
				base.Set(() => this.ItemValue, ref this.itemValue, value);
			}
		}

		private string displayString;
		public string DisplayString
		{
			get
			{
				return this.displayString;
			}

			set
			{
				base.Set(() => this.DisplayString, ref this.displayString, value);
			}
		}
	}
}
