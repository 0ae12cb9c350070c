/*
 * Builds a Unity container from the application configuration and resolves the ICashbook
 * registered there, with one container per factory instance.
 */
using ELNOVAN.Common.ServiceInterface;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace ELNOVAN.CP.Cashbook
{
    public class ServiceFactory
    {
        private IUnityContainer container;


        public ServiceFactory()
        {
            container = new UnityContainer();
            container.LoadConfiguration();
        }

        public ICashbook GetCashbookService()
        {
            return container.Resolve<ICashbook>();
        }

    }
}
