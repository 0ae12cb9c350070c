/*
 * Prepares the alarm editor for creating an alarm: after the shared activation it always starts
 * from a freshly constructed UserAlarm, discarding any earlier one.
 */
using ELNOVAN.Common.Management;

namespace ELNOVAN.UI.Management.ViewModels.UserAlarms
{
    public class CreateUserAlarmViewModel : EditUserAlarmViewModelBase
    {
        // Constructors

        public CreateUserAlarmViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        // Methods

        public override void Activated()
        {
            base.Activated();
            UserAlarm = new UserAlarm();
        }
    }
}
