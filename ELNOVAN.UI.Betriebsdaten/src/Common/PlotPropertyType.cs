using ELNOVAN.Common.Enums;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
    /// <summary>
    /// A plot's kind of ownership with its shown designation, as listed by PlotHelper.GetPlotPropertyTypes.
    /// </summary>
    public class PlotPropertyType
    {
        public string PropertyTypeDesignation { get; set; }

        public PlotPropertyTypeEnum PropertyTypeEnum { get; set; }
    }
}
