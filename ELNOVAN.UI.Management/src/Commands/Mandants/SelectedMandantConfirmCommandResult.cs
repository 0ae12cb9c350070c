/*
 * Carries the data that the confirm command loads on the background worker (the client's office,
 * its account count and a settings list) to the completion handler.
 */
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System.Collections.Generic;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    class SelectedMandantConfirmCommandResult
    {
        public Office Office { get; set; }
        public long AccountCount { get; set; }
        public List<MandantSetting> MandantSettings { get; set; }

    }
}
