/*
 * Holds one culture's master data as a serializable business object: a Guid key created on
 * construction, the culture number with a validity year range, yes/no flags, and mostly optional
 * quantities, units and codes. Every property reads its backing field and writes through the
 * inherited Set helper instead of assigning the field directly. Only members marked DataMember
 * belong to the data contract. The class does no validation or calculation of its own, so any rule
 * linking its values has to be kept by the code that fills it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Data.Entity;


namespace ELNOVAN.Common.Betriebsdaten
{
	/// <summary>
	///	Stammdaten zur Kultur (Kostentraeger ka)
	/// </summary>
	[DataContract]
	public class AtKultur : DeleteableBusinessObject
	{
		/// <summary>
		/// The nullable backing fields keep "not given" apart from zero: an unset StandardErtrag
		/// stays null rather than 0, while the plain int and bool fields start at 0 and false until
		/// they are set.
		/// </summary>
		private Guid atKulturId;
		private int kulturNr;
		private int gueltigAbJahr;
		private int gueltigBisJahr;
		private bool istWintergruppe;
		private int? vegetationsGruppe;
		private int? kulturFamilie;
		private decimal? standardErtrag;
		private long? maxErtragKorrekturNbedarf;
		private decimal? nkorrekturFaktor;
		private int? einheitStandardertrag;
		private int? einheitNaehrstoffbedarf;
		private int? bsi1511;
		private int? bsi1502;
		private bool istLandwirtschaftlicheNutzflaeche;
		private string kostentraeger;
		private bool istGeschuetzterAnbau;
		private bool vorgabeErnterueckstaende;
		private long? vorgabeAnbauform;
		private long? atwProduktNummer;
		private string kostenKontoNeu;

		/// <summary>
		/// The constructor gives each new instance its own Guid, so it has a distinct key before it
		/// is stored; a key read back from storage or from the wire then replaces it through the
		/// setter.
		/// </summary>
		public AtKultur()
		{
			AtKulturId = Guid.NewGuid();
		}

		/// <summary>
		///	Primaerschluessel
		/// </summary>
		[Key]
		[DataMember]
		public Guid AtKulturId
		{
			get { return atKulturId; }
			set { Set(ref atKulturId, value); }
		}

		/// <summary>
		/// KulturNr, GueltigAbJahr and GueltigBisJahr are the same three fields that appear in
		/// AtKulturbezeichnung, which carries the names; nothing in this class ties the two records
		/// together.
		/// </summary>
		[DataMember]
		public int KulturNr
		{
			get { return kulturNr; }
			set { Set(ref kulturNr, value); }
		}

		[DataMember]
		public int GueltigAbJahr
		{
			get { return gueltigAbJahr; }
			set { Set(ref gueltigAbJahr, value); }
		}

		/// <summary>
		/// Neither year setter checks that GueltigAbJahr is not later than GueltigBisJahr, and both
		/// stay 0 until they are set.
		/// </summary>
		[DataMember]
		public int GueltigBisJahr
		{
			get { return gueltigBisJahr; }
			set { Set(ref gueltigBisJahr, value); }
		}

		/// <summary>
		/// Kultur ist in Wintergruppegruppe
		/// </summary>
		[DataMember]
		public bool IstWintergruppe
		{
			get { return istWintergruppe; }
			set { Set(ref istWintergruppe, value); }
		}

		/// <summary>
		///	optionale Gruppe nach CORINE
		/// </summary>
		[DataMember]
		public int? VegetationsGruppe
		{
			get { return vegetationsGruppe; }
			set { Set(ref vegetationsGruppe, value); }
		}

		/// <summary>
		///	optionale Kulturenfamilie
		/// </summary>
		[DataMember]
		public int? KulturFamilie
		{
			get { return kulturFamilie; }
			set { Set(ref kulturFamilie, value); }
		}

		/// <summary>
		///	Standardertrag (maximal oder Gipfel des erreichbaren Standardertrags)
		/// </summary>
		[DataMember]
		public decimal? StandardErtrag
		{
			get { return standardErtrag; }
			set { Set(ref standardErtrag, value); }
		}

		/// <summary>
		///	Maximaler Ertrag Prozessfutterung und Korrektur Stickstoffbedarf (Grenzwert)
		/// </summary>
		[DataMember]
		public long? MaxErtragKorrekturNbedarf
		{
			// Unlike StandardErtrag, this limit is a long, so it holds whole numbers only; a value
			// such as 7.5 cannot be stored.
			get { return maxErtragKorrekturNbedarf; }
			set { Set(ref maxErtragKorrekturNbedarf, value); }
		}

		/// <summary>
		///	Korrekturfaktor für den Naehrstoffbedarf
		/// </summary>
		[DataMember]
		public decimal? NkorrekturFaktor
		{
			get { return nkorrekturFaktor; }
			set { Set(ref nkorrekturFaktor, value); }
		}

		[DataMember]
		public int? EinheitStandardertrag
		{
			get { return einheitStandardertrag; }
			set { Set(ref einheitStandardertrag, value); }
		}

		[DataMember]
		public int? EinheitNaehrstoffbedarf
		{
			get { return einheitNaehrstoffbedarf; }
			set { Set(ref einheitNaehrstoffbedarf, value); }
		}

		[DataMember]
		public int? Bsi1511
		{
			get { return bsi1511; }
			set { Set(ref bsi1511, value); }
		}

		[DataMember]
		public int? Bsi1502
		{
			get { return bsi1502; }
			set { Set(ref bsi1502, value); }
		}

		[DataMember]
		public bool IstLandwirtschaftlicheNutzflaeche
		{
			get { return istLandwirtschaftlicheNutzflaeche; }
			set { Set(ref istLandwirtschaftlicheNutzflaeche, value); }
		}

		/// <summary>
		/// No StringLength is applied here, unlike the ten-character limit on Kostenträger in
		/// BodennutzungDetail.
		/// </summary>
		[DataMember]
		public string Kostentraeger
		{
			get { return kostentraeger; }
			set { Set(ref kostentraeger, value); }
		}

		[DataMember]
		public bool IstGeschuetzterAnbau
		{
			get { return istGeschuetzterAnbau; }
			set { Set(ref istGeschuetzterAnbau, value); }
		}

		/// <summary>
		///	Standardvorgabe für Ernterueckstaende
		/// </summary>
		[DataMember]
		public bool VorgabeErnterueckstaende
		{
			get { return vorgabeErnterueckstaende; }
			set { Set(ref vorgabeErnterueckstaende, value); }
		}

		[DataMember]
		public long? VorgabeAnbauform
		{
			get { return vorgabeAnbauform; }
			set { Set(ref vorgabeAnbauform, value); }
		}

		/// <summary>
		///	 Nummer des NOVA-Standardproduktes (in der Kultur vorkommendes Ernterueckstandprodukt) 
		///	 Wird benoetigt fuer den Standardanfangsbestand des Produktes durch Kulturzuordung
		/// </summary>
		[DataMember]
		public long? AtwProduktNummer
		{
			get { return atwProduktNummer; }
			set { Set(ref atwProduktNummer, value); }
		}
		[DataMember]
		public string KostenKontoNeu
		{
			get { return kostenKontoNeu; }
			set { Set(ref kostenKontoNeu, value); }
		}
	}
}
