/*
 * Declares four display filter choices: All, AllUsed, AllChanged and AllChangedOrUsed.
 */
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.CP.Taltanor;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Taltanor.Model.Umkontierungsschema
{
    public enum DisplayFilterType
    {
        All,

        AllUsed,

        AllChanged,

        AllChangedOrUsed
    }
}
