using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Runtime.Serialization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Betriebsdaten
{
	/// <summary>
	/// IsReference keeps object identity when serializing. This matters because Mandant can point
	/// back to other objects, and without it a cycle would fail to serialize.
	/// </summary>
	[DataContract(IsReference = true)]
	[Serializable]
	public class Bodennutzung : DeleteableBusinessObject
	{
		private Guid bodennutzungID;
		private Guid mandantID;
		private int geschaeftsJahr;
		private int elementCode;
		private string bezeichnung;
		private decimal flaeche;
		private Mandant mandant;

		public Bodennutzung()
		{
			BodennutzungID = Guid.NewGuid();
		}

		/// <summary>
		/// Primärschlüssel
		/// </summary>
		[DataMember]
		[Key]
		public Guid BodennutzungID
		{
			get { return bodennutzungID; }
			set { Set(() => BodennutzungID, ref bodennutzungID, value); }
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
		/// Primäre Produktgruppenteilung (PG1), im BS gespeichert als zweigeteilte Nummer: 200005 für PG2 = 20  PG3 = 0005
		/// </summary>
		[DataMember]
		public int ElementCode
		{
			// Example of the split: 200005 / 10000 = 20 gives PG2, and 200005 % 10000 = 5 gives
			// PG3, shown as 0005.
			get { return elementCode; }
			set { Set(() => ElementCode, ref elementCode, value); }
		}

		/// <summary>
		/// Bezeichnung der Bodennutzung
		/// </summary>
		[DataMember]
		[StringLength(50, ErrorMessageResourceName = "ErrorMaxLength50", ErrorMessageResourceType = typeof(Localization.BetriebsdatenLocalization))]
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { Set(() => Bezeichnung, ref bezeichnung, value); }
		}

		/// <summary>
		/// Fläche in ha
		/// </summary>
		[DataMember]
		[Range(0, 9999, ErrorMessageResourceName = "ErrorNumValue9999", ErrorMessageResourceType = typeof(Localization.BetriebsdatenLocalization))]
		public decimal Flaeche
		{
			get { return flaeche; }
			set { Set(() => Flaeche, ref flaeche, value); }
		}

		/// <summary>
		/// Virtual lets Entity Framework create a lazy-loading proxy. The ForeignKey attribute on
		/// MandantID names this property, so the two must stay consistent.
		/// </summary>
		public virtual Mandant Mandant
		{
			get { return mandant; }
			set { Set(() => Mandant, ref mandant, value); }
		}
	}
}
