/*
 * A group of bookings together with a decimal sum; the two properties are separate and nothing
 * here keeps CurrentSum matched to CurrentBookings.
 */
using System.Collections.Generic;
using ELNOVAN.Common.Interfaces;

namespace ELNOVAN.UI.Banking.ViewModels.Kontoabgleich
{
    public class CombinationModel
    {
        public List<IBooking> CurrentBookings { get; set; }

        public decimal CurrentSum { get; set; }

    }
}
