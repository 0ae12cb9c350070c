/*
 * Loads the Unity configuration into its own container when constructed, then resolves IManagement
 * from that container on each GetManagementService call.
 */
using ELNOVAN.Common.ServiceInterface;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace ELNOVAN.CP.Management
{
	public class ServiceFactory
	{
		private IUnityContainer container;

		public ServiceFactory()
		{
			container = new UnityContainer();
			container.LoadConfiguration();
		}

		public IManagement GetManagementService()
		{
			return container.Resolve<IManagement>();
		}
	}
}
