/*
 * Builds the data for a mandant overview report from static, lazily filled lists. Each list is
 * fetched from CP.Management.Management on its first read and is then reused by every instance
 * until an internal setter replaces it, for example with null to force a fresh query. The mandant
 * query takes its filters from the static MandantOverviewListViewModel, which must be assigned
 * before the list is first read. The office list holds only the current security user's office.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System.Collections.Generic;
using System.Linq;

namespace ELNOVAN.UI.Management.Reports
{
    public class MandantsOverviewReportManager
    {
        #region Private Fields

        private static List<Office> officesOverview;
        private static List<Mandant> mandantsOverview;

        #endregion Private Fields

        #region Public Properties

        public static List<Office> OfficesOverview
        {
            get {
                if (officesOverview == null) {
                    officesOverview = new List<Office>();

                    // The list is cached even when it stays empty, so a missing office is not
                    // looked up again until the list is reset.
                    Office office = new CP.Management.Management().GetOffice(SecurityUserCache.Current.OfficeID, SecurityUserCache.Current);

                    if (office != null) {
                        officesOverview.Add(office);
                    }
                }

                return officesOverview;
            }
            internal set {
                officesOverview = value;
            }
        }

        public static List<Mandant> MandantsOverview
        {
            get {
                if (mandantsOverview == null) {
                    // The flag passed on to both queries is the negation of the view model's
                    // IsActiveMandants value.
                    bool isActiveMandants = !MandantOverviewListViewModel.IsActiveMandants;
                    string mandantListSearchPattern = MandantOverviewListViewModel.MandantListSearchPattern;
                    // No role filter is applied when no role is selected or when the selected
                    // entry is the localized NoRole placeholder.
                    Role? roleFilter = MandantOverviewListViewModel.SelectedRole != null && MandantOverviewListViewModel.SelectedRole.RoleName != Localization.ManagementLocalization.NoRole ? MandantOverviewListViewModel.SelectedRole.Role : (Role?)null;
                    User userFilter = MandantOverviewListViewModel.SelectedUserFilter?.User;
                    // With no selected user filter, both flags end up false because the
                    // null-conditional comparison yields false.
                    bool onlyUnassignedMandants = MandantOverviewListViewModel.SelectedUserFilter?.FilterType == MandantUserFilterType.UnassociatedMandants;
                    bool onlyAssignedToMe = MandantOverviewListViewModel.SelectedUserFilter?.FilterType == MandantUserFilterType.OnlyAssignedToMe;

                    CP.Management.Management management = new CP.Management.Management();

                    int count = management.GetMandantCount(SecurityUserCache.Current, isActiveMandants, mandantListSearchPattern, roleFilter, userFilter, onlyUnassignedMandants, onlyAssignedToMe);

                    // Both queries receive identical filters, so the count passed here together
                    // with 0 matches the number of mandants being requested.
                    mandantsOverview = management.GetMandants(SecurityUserCache.Current, isActiveMandants, mandantListSearchPattern, count, 0, roleFilter, userFilter, onlyUnassignedMandants, onlyAssignedToMe).ToList();
                }

                return mandantsOverview;
            }
            internal set {
                mandantsOverview = value;
            }
        }

        public static MandantOverviewListViewModel MandantOverviewListViewModel { get; internal set; }

        #endregion Public Properties

        #region Public Methods

        public IEnumerable<Office> GetOfficesOverviewData()
        {
            return OfficesOverview;
        }

        public IEnumerable<Mandant> GetMandantsData()
        {
            return MandantsOverview;
        }

        #endregion Public Methods
    }
}
