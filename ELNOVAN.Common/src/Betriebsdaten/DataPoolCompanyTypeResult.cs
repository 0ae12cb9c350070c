/*
 * Carries the outcome of a company-type query as a bindable data contract: the type number, a
 * success flag, and an error code with its text. All value members are nullable, so a field that
 * is left out stays null, which is distinct from false or 0.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
	[DataContract]
	public class DataPoolCompanyTypeResult : BindableBase
	{
		private int? companyTypeNr;
		private bool? successful;
		private int? errorCode;
		private string errorDescription;

		[DataMember]
		public int? CompanyTypeNr
		{
			get { return companyTypeNr; }
			set { Set(ref companyTypeNr, value); }
		}

		[DataMember]
		public bool? Successful
		{
			get { return successful; }
			set { Set(ref successful, value); }
		}

		[DataMember]
		public int? ErrorCode
		{
			get { return errorCode; }
			set { Set(ref errorCode, value); }
		}

		[DataMember]
		public string ErrorDescription
		{
			get { return errorDescription; }
			set { Set(ref errorDescription, value); }
		}
	}
}
