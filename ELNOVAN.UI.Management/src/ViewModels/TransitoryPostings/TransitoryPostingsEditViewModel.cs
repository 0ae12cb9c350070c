namespace ELNOVAN.UI.Management.ViewModels.TransitoryPostings
{
    /// <summary>
    /// ViewModel for Transitory Postings views
    /// </summary>
    public class TransitoryPostingsEditViewModel : TransitoryPostingsEditViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="managementViewModel"></param>
        public TransitoryPostingsEditViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        #endregion
    }
}
