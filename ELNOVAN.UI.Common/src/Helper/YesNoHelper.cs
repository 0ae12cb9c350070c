/*
 * Builds a two-entry list that pairs true and false with localized Yes and No labels, each entry a
 * BindableBase whose properties are assigned through its Set method.
 */
using System.Collections.Generic;
using ELNOVAN.UI.Common.Localization;

namespace ELNOVAN.UI.Common.Helper
{
    public class YesNoDetail : ELNOVAN.Common.BindableBase    
    {
        #region Properties

        private bool yesnoCode;

        public bool YesNoCode
        {
            get { return yesnoCode; }
            set { this.Set(() => this.YesNoCode, ref yesnoCode, value); }
        }

        private string yesnoName;

        public string YesNoName
        {
            get { return yesnoName; }
            set { this.Set(() => this.YesNoName, ref yesnoName, value); }
        }

        #endregion
    }
    
    public class YesNoHelper
    {
        public static IEnumerable<YesNoDetail> GetYesNoList()
        {
            // A new list is built on every call, so a caller may change its entries without
            // affecting other callers; the label text is read from CommonLocalization at that
            // moment.
            return new List<YesNoDetail>()
            {
                new YesNoDetail() {YesNoCode = true, YesNoName = CommonLocalization.Yes},
                new YesNoDetail() {YesNoCode = false, YesNoName = CommonLocalization.No}
            };

        }
    }
}
