using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
	/// <summary>
	///     Inventar-Konto
	/// </summary>
	[DataContract]
	public class AtInventarKontoElnovan : DeleteableBusinessObject
	{
		private Guid atInventarKontoElnovanId;
		/// <summary>
		/// The account number is a long, not a string, so leading zeros are not kept.
		/// </summary>
		private long code;
		private string bilanzkonto;
		private string gegenkonto;
		private string kostentraeger;

		/// <summary>
		/// The key is set here so each new account has an identity before it is saved. DataContract
		/// deserialization does not run constructors, so received objects keep the key from the
		/// payload.
		/// </summary>
		public AtInventarKontoElnovan()
		{
			AtInventarKontoElnovanId = Guid.NewGuid();
		}

		/// <summary>
		///     Primärschlüssel
		/// </summary>
		[Key]
		[DataMember]
		public Guid AtInventarKontoElnovanId
		{
			get { return atInventarKontoElnovanId; }
			set { Set(ref atInventarKontoElnovanId, value); }
		}

		/// <summary>
		///     Nummer des Inventrar-Kontys
		/// </summary>
		[DataMember]
		public long Code
		{
			get { return code; }
			set { Set(ref code, value); }
		}

		/// <summary>
		///     Bezeichnung des Kontos in der Bilanz
		/// </summary>
		[DataMember]
		public string Bilanzkonto
		{
			get { return bilanzkonto; }
			set { Set(ref bilanzkonto, value); }
		}

		/// <summary>
		///     Gegenkonto zum Konto, das in der Bilanz erscheint
		/// </summary>
		[DataMember]
		public string Gegenkonto
		{
			get { return gegenkonto; }
			set { Set(ref gegenkonto, value); }
		}

		/// <summary>
		///     Optionale Angabe eines Kostenträgers * (KA)
		/// </summary>
		[DataMember]
		public string Kostentraeger
		{
			get { return kostentraeger; }
			set { Set(ref kostentraeger, value); }
		}
	}
}
