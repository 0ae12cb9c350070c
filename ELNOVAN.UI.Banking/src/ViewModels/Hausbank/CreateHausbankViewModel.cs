/*
 * On activation, replaces Hausbank with a new record whose Auftraggeber name, street, postal code
 * and city come from the current Mandant, unless ShouldCreateNew is false and a Hausbank already
 * exists.
 */
namespace ELNOVAN.UI.Banking.ViewModels.Hausbank
{
	public class CreateHausbankViewModel : EditHausbankViewModelBase
	{
		public bool ShouldCreateNew { get; set; } = true;

		public CreateHausbankViewModel(BankingViewModel bankingViewModel)
			: base(bankingViewModel)
		{
		}

		public override void Activated()
		{
			base.Activated();

			if (ShouldCreateNew || Hausbank == null)
			{
				Hausbank = new global::ELNOVAN.Common.Banking.Hausbank();

				this.Hausbank.AuftraggeberName = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentMandant.Description;
				this.Hausbank.AuftraggeberStrasse = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentMandant.AdressZeile1;
				this.Hausbank.AuftraggeberPlzNeu = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentMandant.Plz;
				this.Hausbank.AuftraggeberOrt = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentMandant.Ort; 
			}

			// Resets the flag, so keeping the existing record holds for one activation only.
			ShouldCreateNew = true;
		}
	}
}
