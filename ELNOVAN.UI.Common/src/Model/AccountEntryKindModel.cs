/*
 * Bundles an AccountEntryKind value with a display name and a predicate over Sachkonto items; the
 * constructor sets all three once, and setters stay private.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using System;

namespace ELNOVAN.UI.Common.Model
{
	public class AccountEntryKindModel
	{
		public AccountEntryKindModel(AccountEntryKind accountEntryKind, string name, Func<Sachkonto, bool> filter)
		{
			this.AccountEntryKind = accountEntryKind;
			this.Name = name;
			this.Filter = filter;
		}

		public AccountEntryKind AccountEntryKind { get; private set; }
		public string Name { get; private set; }
		/// <summary>
		/// The predicate is stored as given; the constructor accepts a null filter without
		/// checking.
		/// </summary>
		public Func<Sachkonto, bool> Filter { get; private set; }
	}
}
