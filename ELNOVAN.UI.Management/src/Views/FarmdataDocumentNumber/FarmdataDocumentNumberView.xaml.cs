/*
 * WPF user control whose only code loads its XAML layout.
 */
using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.FarmdataDocumentNumber
{
    /// <summary>
    /// Interaktionslogik für FarmdataDocumentNumberView.xaml
    /// </summary>
    public partial class FarmdataDocumentNumberView : UserControl
    {
        #region Constructor

        public FarmdataDocumentNumberView()
        {
            // Builds the controls declared in the XAML; without this call the view stays empty.
            this.InitializeComponent();
        }

        #endregion
    }
}
