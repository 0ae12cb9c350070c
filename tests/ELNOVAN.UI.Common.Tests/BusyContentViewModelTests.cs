/*
 * Checks two rules of BusyContentViewModel. Setting IsBusy clears the name and progress left from
 * earlier work. A progress at or below zero makes the bar indeterminate, while null or a positive
 * value does not.
 */
using ELNOVAN.UI.Common.ViewModels;
using Xunit;

namespace ELNOVAN.UI.Common.Tests
{
    public class BusyContentViewModelTests
    {
        [Fact]
        public void SwitchingBusyClearsTheNameAndProgressOfTheLastWork()
        {
            var busy = new BusyContentViewModel { BusyContentName = "Import", Progress = 40m };

            busy.IsBusy = true;

            Assert.Equal(string.Empty, busy.BusyContentName);
            Assert.Equal(0m, busy.Progress);
            Assert.False(busy.IsIndeterminate);
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("0", true)]
        [InlineData("-1", true)]
        [InlineData("0.5", false)]
        public void ProgressAtOrBelowZeroShowsTheBarIndeterminate(string progress, bool indeterminate)
        {
            // Starting from 7 shows that the flag is recomputed when Progress changes rather than
            // kept from its first value.
            var busy = new BusyContentViewModel { Progress = 7m };

            // The values arrive as strings because decimal cannot be an attribute argument; null
            // stands for no progress.
            busy.Progress = progress == null ? (decimal?)null : decimal.Parse(progress, System.Globalization.CultureInfo.InvariantCulture);

            Assert.Equal(indeterminate, busy.IsIndeterminate);
        }
    }
}
