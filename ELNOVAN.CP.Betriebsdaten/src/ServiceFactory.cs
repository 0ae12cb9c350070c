/*
 * Resolves the IBetriebsdaten implementation from a Unity container that each instance creates and
 * fills from the application's Unity configuration in its constructor.
 */
using ELNOVAN.Common.ServiceInterface;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace ELNOVAN.CP.Betriebsdaten
{
    public class ServiceFactory
    {
        private IUnityContainer container;

        public ServiceFactory()
        {
            container = new UnityContainer();
            container.LoadConfiguration();
        }

        public IBetriebsdaten GetBetriebsdatenService()
        {
            return container.Resolve<IBetriebsdaten>();
        }
    }
}
