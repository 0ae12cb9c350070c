/*
 * Wraps a Unity container built from the application configuration and resolves IAccounting from
 * it.
 */
using Microsoft.Practices.Unity;
using ELNOVAN.Common.ServiceInterface;
using Microsoft.Practices.Unity.Configuration;
using ELNOVAN.Common;

namespace ELNOVAN.CP.Accounting
{
    public class ServiceFactory
    {
        private IUnityContainer container;

        public ServiceFactory()
        {
            container = new UnityContainer();
            // Reads the default Unity section of the config file, which supplies the IAccounting
            // mapping that Resolve needs.
            container.LoadConfiguration();
        }

        public IAccounting GetAccountingService()
        {
            return container.Resolve<IAccounting>();
        }
    }
}
