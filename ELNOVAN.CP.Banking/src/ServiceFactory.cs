using ELNOVAN.Common.ServiceInterface;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using System.Linq;

namespace ELNOVAN.CP.Banking
{
    /// <summary>
    /// A factory class that instanciates the banking and banking notification services.
    /// The class refers to a settings from the app.config in Backend.
    /// Please refer to the app.config for injection.
    /// </summary>
    public class ServiceFactory
    {
        #region Private members

        /// <summary>
        /// This field is static, so a single container, loaded once from configuration, serves
        /// every ServiceFactory instance in the AppDomain.
        /// </summary>
        private static IUnityContainer container;

        #endregion Private members

        #region Construction and Finalization
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceFactory"/> class.
        /// </summary>
        public ServiceFactory()
        {
            // This check-then-create step takes no lock. Two threads that construct a factory at
            // the same moment can each build and load a container, and the last assignment wins.
            if (container == null)
            {
                container = new UnityContainer();
                // Reads the unity section of the application configuration file. A missing or
                // invalid section makes this constructor throw.
                container.LoadConfiguration();
            }
        }
        #endregion Construction and Finalization

        #region GetBankingService
       /// <summary>
        /// Root Service Factory - Returns a service instance to the client which invokes this
        /// thus promoting the usage of factory pattern. Service is defined in the app.config
        /// </summary>
        /// <returns>IBanking.</returns>
        public IBanking GetBankingService()
        {
            // The lifetime of the resolved instance follows the Unity registration in the
            // configuration. Without a mapping for IBanking, Resolve throws.
            return container.Resolve<ELNOVAN.Common.ServiceInterface.IBanking>();
        }

     
        /// <summary>
        /// Gets the banking notification service.
        /// </summary>
        /// <returns>IBankingNotificationService.</returns>
        public ELNOVAN.Common.BankingNotification.IBankingNotificationService GetBankingNotificationService()
        {
            // RegisterClient in BankingNotification calls Connect if the resolved type is a proxy.
            return container.Resolve<ELNOVAN.Common.BankingNotification.IBankingNotificationService>();
        }
        #endregion GetBankingService

        #region GetBankingNotificationCallback
        /// <summary>
        /// Gets the banking notification callback.
        /// </summary>
        /// <returns>IBankingNotificationCallback.</returns>
        public ELNOVAN.Common.BankingNotification.IBankingNotificationCallback GetBankingNotificationCallback()
        {
            // This resolves the callback from the container instead of creating one. Its lifetime
            // likewise follows the registration.
            return container.Resolve<ELNOVAN.Common.BankingNotification.IBankingNotificationCallback>();
        }
        #endregion GetBankingNotificationCallback
    }
}
