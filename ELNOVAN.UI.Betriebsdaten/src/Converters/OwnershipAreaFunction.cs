using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    /// <summary>
    /// Grid aggregate that sums the total area of plots whose Vertragsart is 1.
    /// </summary>
    public class OwnershipAreaFunction : AggregateFunction<Grundstueck, decimal>
    {
        public OwnershipAreaFunction() : base()
        {
            AggregationExpression = items => SumOwnershipArea(items);
        }

        private decimal SumOwnershipArea(IEnumerable<Grundstueck> source)
        {
            // For zero plots the result is always 0. A missing GesamtFlaeche counts as 0, so
            // plots of 5, null and 3 give 8.
            if (source.Count() > 0)
                return source.Where(g => g.Vertragsart == (int)PlotPropertyTypeEnum.Eigentum).Sum(g => g.GesamtFlaeche ?? 0);
            else
                return 0;
        }
    }
}
