using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.UserAlarms
{
    /// <summary>
    /// Create or edit a user alarm: period, documents and whether the program closes.
    /// </summary>
    public partial class EditUserAlarmView : UserControl
    {
        public EditUserAlarmView()
        {
            this.InitializeComponent();
        }
    }
}
