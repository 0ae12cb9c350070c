using System;
using ELNOVAN.Datapool.Receiver.BL;
using Xunit;

namespace ELNOVAN.Datapool.Receiver.BL.Tests
{
    /// <summary>
    /// A DaldaRia upload: ART cells, then the animal inventory after "[AnimalInventoryList]". The
    /// connection string is empty: these paths return before the database.
    /// </summary>
    public class DaldaRiaUploadTests
    {
        private const string ArtLine = "0071234;2023;M100_2100_21220;12.5;0;1;Text; mit Semikolon";
        private const string AnimalLine = "0071234;2023;;1;1;B-1;Kühe;1000;3000;KT1;5;1;10;650.5;2000;20000;1;0;31.12.2023;;";

        [Theory]
        // Both sections read without error up to a short line at the end.
        [InlineData(ArtLine + "\n[AnimalInventoryList]\n" + AnimalLine + "\n0071234;2023;1", 22)]
        [InlineData("0081234;2023;M100_2100_21220;12.5;0;1", 24)]  // another office
        [InlineData("0071234;2022;M100_2100_21220;12.5;0;1", 24)]  // another year
        [InlineData("0071234;2023;M100_2100;12.5;0;1", 23)]        // ART code without line number
        [InlineData("0071234;2023;M100_2100_21220;12.5", 22)]      // line too short
        [InlineData("", 21)]                                       // no data
        public void Upload_lines_are_checked_against_office_client_and_year(string daten, int state)
        {
            DispatchDataToDatapool dispatch = new DispatchDataToDatapool(string.Empty);

            Assert.Equal(state, dispatch.DispatchDaldaRia(Guid.NewGuid(), 7, 1234, 2023, daten));
        }
    }
}
