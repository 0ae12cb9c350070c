using System.IO;
using System.Threading.Tasks;
using System.Windows;

using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Windows.Documents.Fixed;

namespace ELNOVAN.UI.Shell.ViewModels
{
    /// <summary>
    /// One user alarm: its PDF in the user's language, and Next, which marks it as seen.
    /// </summary>
    public class ShowUserAlarmDialogViewModel : BaseViewModel
    {
        private readonly UserAlarm userAlarm;
        private readonly IManagement management;

        public ShowUserAlarmDialogViewModel(UserAlarm userAlarm, IManagement management)
        {
            this.userAlarm = userAlarm;
            this.management = management;
        }

        /// <summary>
        /// German for language code 1, French otherwise.
        /// </summary>
        public PdfDocumentSource DocumentSource
        {
            get
            {
                byte[] data = SecurityUserCache.Current.LanguageCode == 1 ? userAlarm.DisplayDataGerman : userAlarm.DisplayDataFrench;
                return data == null ? null : new PdfDocumentSource(new MemoryStream(data));
            }
        }

        /// <summary>
        /// Marks the alarm as seen by the user; an alarm that closes the application ends it here.
        /// </summary>
        public async Task NextAsync()
        {
            await management.SaveUserAlarmSeenOn(SecurityUserCache.Current, userAlarm);

            if (userAlarm.CloseApplication)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
