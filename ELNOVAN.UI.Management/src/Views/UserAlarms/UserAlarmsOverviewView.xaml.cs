using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.UserAlarms
{
    /// <summary>
    /// The list of user alarms.
    /// </summary>
    public partial class UserAlarmsOverviewView : UserControl
    {
        public UserAlarmsOverviewView()
        {
            this.InitializeComponent();
        }
    }
}
