using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
	/// <summary>
	///	Kultur und KS Bezeichnung
	/// </summary>
	[DataContract]
	public class AtKulturbezeichnung : DeleteableBusinessObject
	{
		private Guid atKulturbezeichnungId;
		/// <summary>
		/// There is no navigation property or foreign key to AtKultur. Names are linked to cultures
		/// only by matching these plain values.
		/// </summary>
		private int kulturNr;
		private int gueltigAbJahr;
		private int sprache;
		private int gueltigBisJahr;
		private string bezeichnung;
		private string kurzbezeichnung;

		public AtKulturbezeichnung()
		{
			// The key is assigned on construction. Deserialized instances keep the transmitted
			// key.
			AtKulturbezeichnungId = Guid.NewGuid();
		}

		/// <summary>
		///	Primaerschluessel
		/// </summary>
		[Key]
		[DataMember]
		public Guid AtKulturbezeichnungId
		{
			get { return atKulturbezeichnungId; }
			set { Set(ref atKulturbezeichnungId, value); }
		}

		/// <summary>
		///	Nummer des Kulturenkataloges
		/// </summary>
		[DataMember]
		public int KulturNr
		{
			get { return kulturNr; }
			set { Set(ref kulturNr, value); }
		}

		/// <summary>
		///	Kultur gültig ab Jahr x
		/// </summary>
		[DataMember]
		public int GueltigAbJahr
		{
			get { return gueltigAbJahr; }
			set { Set(ref gueltigAbJahr, value); }
		}

		/// <summary>
		///	Kultur gültig bis Jahr x
		/// </summary>
		[DataMember]
		public int GueltigBisJahr
		{
			get { return gueltigBisJahr; }
			set { Set(ref gueltigBisJahr, value); }
		}

		/// <summary>
		/// optionale Sprach-Nr, wenn Sprachsensitiv –> Multilingual = Ja
		/// </summary>
		[DataMember]
		public int Sprache
		{
			// This field is not nullable, so a name without a language is stored as 0 and not as
			// null.
			get { return sprache; }
			set { Set(ref sprache, value); }
		}

		/// <summary>
		///	Langtext; ist sprachsensitiv (localisiert)
		/// </summary>
		[DataMember]
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { Set(ref bezeichnung, value); }
		}

		/// <summary>
		///	Kurztext; ist sprachsensitiv (localisiert)
		/// </summary>
		[DataMember]
		public string Kurzbezeichnung
		{
			get { return kurzbezeichnung; }
			set { Set(ref kurzbezeichnung, value); }
		}
	}
}
