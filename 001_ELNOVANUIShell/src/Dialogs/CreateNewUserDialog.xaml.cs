namespace ELNOVAN.UI.Shell.Dialogs
{

    public class CreateNewUserDialog : Telerik.Windows.Controls.RadWindow, System.Windows.Markup.IComponentConnector
    {
        internal CreateNewUserDialog createNewUserDialog;
        private bool _contentLoaded;

        public CreateNewUserDialog()
        {
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/A-TWIN.APPS;component/dialogs/createnewuserdialog.xaml", System.UriKind.Relative);

#line 1 "..\..\..\..\A-TWIN.APPS\Dialogs\CreateNewUserDialog.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                this.createNewUserDialog = ((ELNOVAN.UI.Shell.Dialogs.CreateNewUserDialog)(target));
            }
            else
            {
                this._contentLoaded = true;
            }
        }
    }
}
