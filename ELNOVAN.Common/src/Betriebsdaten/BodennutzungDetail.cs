using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Runtime.Serialization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Betriebsdaten
{
	[Serializable]
	[DataContract(IsReference = true)]
	public class BodennutzungDetail : DeleteableBusinessObject
	{
		private Guid bodennutzungDetailId;
		private Guid mandantID;
		private int geschaeftsJahr;
		private int elementCode;
		private string description;
		private decimal flaeche;
		/// <summary>
		/// This identifier contains a non-ASCII letter. Renaming it changes the DataMember name and
		/// any column mapping derived from it.
		/// </summary>
		private string kostenträger;
		private decimal zusatzFläche;
		private decimal naturalErtrag;
		private Mandant mandant;

		public BodennutzungDetail()
		{
			// The key is set in the constructor, so it exists before any database write.
			// Deserialized objects keep the sent key.
			BodennutzungDetailID = Guid.NewGuid();
		}

		/// <summary>
		/// Primärschlüssel (Feld wird aufgrund der AutoValue vom System automatisch gefüllt)
		/// </summary>
		[DataMember]
		[Key]
		public Guid BodennutzungDetailID
		{
			get { return bodennutzungDetailId; }
			set { Set(() => BodennutzungDetailID, ref bodennutzungDetailId, value); }
		}

		/// <summary>
		/// Angabe des Mandanten für den die Daten gespeichert werden sollen
		/// </summary>
		[DataMember]
		[ForeignKey("Mandant")]
		public Guid MandantID
		{
			get { return mandantID; }
			set { Set(() => MandantID, ref mandantID, value); }
		}

		/// <summary>
		/// Geschäftjahr des Mandanten
		/// </summary>
		[DataMember]
		public int GeschaeftsJahr
		{
			get { return geschaeftsJahr; }
			set { Set(() => GeschaeftsJahr, ref geschaeftsJahr, value); }
		}

		/// <summary>
		/// Primäre Produktgruppenteilung (PG1) [20 = Landw., 30 Forst]
		/// </summary>
		[DataMember]
		public int ElementCode
		{
			get { return elementCode; }
			set { Set(() => ElementCode, ref elementCode, value); }
		}

		/// <summary>
		/// Anlageklasse oder Kulturengruppen
		/// </summary>
		[DataMember]
		[StringLength(50, ErrorMessageResourceName = "ErrorMaxLength50", ErrorMessageResourceType = typeof(Localization.BetriebsdatenLocalization))]
		public string Description
		{
			get { return description; }
			set { Set(() => Description, ref description, value); }
		}

		/// <summary>
		/// Fläche (des jeweiligen Bodennutzungssegmentes)
		/// </summary>
		[DataMember]
		[Range(0, 9999, ErrorMessageResourceName = "ErrorNumValue9999", ErrorMessageResourceType = typeof(Localization.BetriebsdatenLocalization))]
		public decimal Flaeche
		{
			get { return flaeche; }
			set { Set(() => Flaeche, ref flaeche, value); }
		}

		/// <summary>
		/// Optionale Angabe eines Kostenträgers (KA)
		/// </summary>
		[StringLength(10, ErrorMessageResourceName = "ErrorMaxLength10", ErrorMessageResourceType = typeof(Localization.BetriebsdatenLocalization))]
		[DataMember]
		public string Kostenträger
		{
			get { return kostenträger; }
			set { Set(() => Kostenträger, ref kostenträger, value); }
		}

		/// <summary>
		/// Optional kann eine Zusatzfläche gepflegt werden (nur Info ohne direkte Auswertung)
		/// </summary>
		[DataMember]
		[Range(0, 9999, ErrorMessageResourceName = "ErrorNumValue9999", ErrorMessageResourceType = typeof(Localization.BetriebsdatenLocalization))]
		public decimal ZusatzFläche
		{
			// This value is for information only. Nothing in this class combines it with Flaeche.
			get { return zusatzFläche; }
			set { Set(() => ZusatzFläche, ref zusatzFläche, value); }
		}

		/// <summary>
		/// Optional kann ein Überschusssoll (NOVA-Term: Naturalertrag) gepflegt werden (dies ermöglicht Überschusssoll für Betriebsüberschusssoll in KA)
		/// </summary>
		[DataMember]
		[Range(0.0, 9999999999, ErrorMessageResourceName = "ErrorNumValue9999999999", ErrorMessageResourceType = typeof(Localization.BetriebsdatenLocalization))]
		public decimal NaturalErtrag
		{
			get { return naturalErtrag; }
			set { Set(() => NaturalErtrag, ref naturalErtrag, value); }
		}

		/// <summary>
		/// This is a virtual navigation used for lazy loading. It must match the ForeignKey
		/// attribute on MandantID.
		/// </summary>
		public virtual Mandant Mandant
		{
			get { return mandant; }
			set { Set(() => Mandant, ref mandant, value); }
		}
	}
}
