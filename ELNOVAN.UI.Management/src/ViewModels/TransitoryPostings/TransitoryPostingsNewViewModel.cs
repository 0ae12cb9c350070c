namespace ELNOVAN.UI.Management.ViewModels.TransitoryPostings
{
    /// <summary>
    /// ViewModel for Transitory Postings views
    /// </summary>
    public class TransitoryPostingsNewViewModel : TransitoryPostingsEditViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="managementViewModel"></param>
        public TransitoryPostingsNewViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Specifies the actions which should be executed, when this ViewModel gets activated.
        /// </summary>
        public override void Activated()
        {
            // A new empty template is assigned before base.Activated runs, so the base logic sees
            // a fresh template and not one left from an earlier edit.
            this.TransitoryPostingsTemplate = new ELNOVAN.Common.Management.TransitoryPostingsTemplate();
            base.Activated();
        }

        #endregion
    }
}
