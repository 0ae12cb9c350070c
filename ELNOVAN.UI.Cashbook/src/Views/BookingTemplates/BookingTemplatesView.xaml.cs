using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.BookingTemplates
{
    /// <summary>
    /// Booking templates of the client and the one being edited; the menu saves, deletes, exports and imports.
    /// </summary>
    public partial class BookingTemplatesView : UserControl
    {
        public BookingTemplatesView()
        {
            this.InitializeComponent();
        }
    }
}
