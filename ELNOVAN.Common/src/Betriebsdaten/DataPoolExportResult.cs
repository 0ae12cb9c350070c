/*
 * Collects the outcome of an export as a bindable data contract: one overall Successful flag plus
 * a separate WebApiResult for each exported data area, such as operation data, divisors,
 * inventories, deliveries, surfaces and plots. The overall flag and the per-area results are
 * independent members; nothing here derives one from the others.
 */
using System.Runtime.Serialization;
using ELNOVAN.Common.DataPool;

namespace ELNOVAN.Common.Betriebsdaten
{
	[DataContract]
	public class DataPoolExportResult : BindableBase
	{
		/// <summary>
		/// Unlike the nullable flag in DataPoolCompanyTypeResult, this is a plain bool, so a result
		/// that was never set reads as false.
		/// </summary>
		private bool successful;			
		private WebApiResult webApiResultOperationData;		
		private WebApiResult webApiResultGlobalDivisors;		
		private WebApiResult webApiResultDivisors;		
		private WebApiResult webApiResultAnimalInventory;		
		private WebApiResult webApiResultStocksInventory;		
		private WebApiResult webApiResultDemandsInventory;		
		private WebApiResult webApiResultDelivery;		
		private WebApiResult webApiResultSurface;		
		private WebApiResult webApiResultSurfaceDetail;		
		private WebApiResult webApiResultPlotDetail;

		[DataMember]
		public bool Successful
		{
			get { return successful; }
			set { Set(ref successful, value); }
		}
		
		/// <summary>
		/// No DataMember sets an Order, so the serializer writes these members by name rather than
		/// in declaration order. The property order here differs from the field order, but that
		/// does not change the serialized form.
		/// </summary>
		[DataMember]
		public WebApiResult WebApiResultOperationData
		{
			get { return webApiResultOperationData; }
			set { Set(ref webApiResultOperationData, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultGlobalDivisors
		{
			get { return webApiResultGlobalDivisors; }
			set { Set(ref webApiResultGlobalDivisors, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultDivisors
		{
			get { return webApiResultDivisors; }
			set { Set(ref webApiResultDivisors, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultAnimalInventory
		{
			get { return webApiResultAnimalInventory; }
			set { Set(ref webApiResultAnimalInventory, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultDelivery
		{
			get { return webApiResultDelivery; }
			set { Set(ref webApiResultDelivery, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultSurface
		{
			get { return webApiResultSurface; }
			set { Set(ref webApiResultSurface, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultSurfaceDetail
		{
			get { return webApiResultSurfaceDetail; }
			set { Set(ref webApiResultSurfaceDetail, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultPlotDetail
		{
			get { return webApiResultPlotDetail; }
			set { Set(ref webApiResultPlotDetail, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultStocksInventory
		{
			get { return webApiResultStocksInventory; }
			set { Set(ref webApiResultStocksInventory, value); }
		}

		[DataMember]
		public WebApiResult WebApiResultDemandsInventory
		{
			get { return webApiResultDemandsInventory; }
			set { Set(ref webApiResultDemandsInventory, value); }
		}
	}
}
