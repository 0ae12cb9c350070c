/*
 * Prepares the alarm editor for an existing alarm by exposing its German and French display data
 * as document sources after the shared activation.
 */
using System.IO;

namespace ELNOVAN.UI.Management.ViewModels.UserAlarms
{
    public class EditUserAlarmViewModel : EditUserAlarmViewModelBase
    {
        // Constructors

        public EditUserAlarmViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        // Methods

        public override void Activated()
        {
            base.Activated();

            // Nothing is loaded when no alarm was assigned before activation.
            if (UserAlarm != null)
            {
                this.DocumentSourceGermanFile = new MemoryStream(this.UserAlarm.DisplayDataGerman);
                this.DocumentSourceFrenchFile = new MemoryStream(this.UserAlarm.DisplayDataFrench);
            }
        }
    }
}
