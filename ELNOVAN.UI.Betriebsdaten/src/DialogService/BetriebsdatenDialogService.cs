/*
 * Holds one shared dialog service, a WpfDialogService by default. The public setter lets any
 * caller replace it for all later users, and assigning null leaves Instance null.
 */
using ELNOVAN.Common.Betriebsdaten.DialogService;

namespace ELNOVAN.UI.Betriebsdaten.Dialogs
{
    public static class BetriebsdatenDialogService
    {
        #region Static Members

        private static IBetriebsdatenDialogService instance = new WpfDialogService();

        #endregion

        #region Static Properties

        public static IBetriebsdatenDialogService Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        #endregion

    }
}
