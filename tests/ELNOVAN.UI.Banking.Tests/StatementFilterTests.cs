using System.Runtime.Serialization;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.Kontoauszug;
using Xunit;

namespace ELNOVAN.UI.Banking.Tests
{
    /// <summary>
    /// The bank statement screen's filter, run from its command as the view does.
    /// </summary>
    public class StatementFilterTests
    {
        [Fact]
        public void FilteringWithoutAHouseBankListsNothing()
        {
            var module = (BankingViewModel)FormatterServices.GetUninitializedObject(typeof(BankingViewModel));
            var statements = new KontoauszugViewModel(module);

            statements.ExecuteFilterCommand.Execute(null);

            Assert.Empty(statements.KontoabgleichList);
        }
    }
}
