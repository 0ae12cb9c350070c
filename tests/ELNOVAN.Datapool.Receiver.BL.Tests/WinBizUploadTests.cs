/*
 * Reads a sample upload XML into ElnoVanBizToDatapool, then checks the journal tables it builds
 * and the state codes that refuse faulty input. The Upload helper wraps five semicolon-separated
 * sections in CDATA. Its defaults all pass, so each test swaps only the part it is about. The
 * table tests call the table getters with a store, and the refusal test compares the state
 * returned by DispatchElnoVanBiz.
 */
using System;
using System.Data;
using ELNOVAN.Datapool.Receiver.BL;
using ELNOVAN.Datapool.Receiver.DAL;
using Xunit;

namespace ELNOVAN.Datapool.Receiver.BL.Tests
{
    /// <summary>
    /// A WinBiz upload ("a-twin.biz") read into its tables. The connection string is empty: the
    /// error paths return before the database, which is a host not on this machine.
    /// </summary>
    public class WinBizUploadTests
    {
        /// <summary>
        /// Two journal lines. The first has twelve fields, the last of them a comma-separated flag
        /// list; the second stops at eleven fields.
        /// </summary>
        private const string Journal = "1;17;B;15.03.2023;1020;3200;1250.50;1;92.50;1;5;F1,F4,X2\n1;18;B;01.01.2023;1000;1020;10;0;0;0;0";

        /// <summary>
        /// The defaults are office 7 plus a valid journal, account and fixed-asset line. The
        /// header's client 1234 and year 2023 are the values the dispatch test passes.
        /// </summary>
        private static string Upload(string office = "7", string journal = Journal, string accounts = "1;10;1000;0;Kasse", string fixedAssets = "1500;1000;200;0;0;1200;300;0")
        {
            return "<?xml version=\"1.0\"?><Datapool><Representative><OfficeNumber>" + office + "</OfficeNumber><ClientNumber>1234</ClientNumber>"
                + "<BusinessYear>2023</BusinessYear><EvaluationType>A</EvaluationType><Canton>1</Canton></Representative>"
                + "<Journal><![CDATA[" + journal + "]]></Journal><JournalAnalytical><![CDATA[2;5;6000;100.00;0]]></JournalAnalytical>"
                + "<Accounts><![CDATA[" + accounts + "]]></Accounts><AccountsAnalytical><![CDATA[6000;0;Maschinen]]></AccountsAnalytical>"
                + "<FixedAssets><![CDATA[" + fixedAssets + "]]></FixedAssets></Datapool>";
        }

        [Fact]
        public void Upload_xml_is_read_into_journal_tables()
        {
            ElnoVanBizToDatapool biz = ElnoVanBizToDatapool.ReadFromXml(Upload());
            biz.BusinessYear = 2023;
            StoreDataToSqlServer store = new StoreDataToSqlServer(string.Empty);

            DataTable journal = biz.GetDataTableJournal(store);
            DataTable analytical = biz.GetDataTableJournalAnalytical(store);

            Assert.Equal(0, biz.Error);
            Assert.Equal("1234", biz.Representative.ClientNumber);
            Assert.Equal(2, journal.Rows.Count);
            DataRow row = journal.Rows[0];
            // The date field 15.03.2023 is read day first.
            Assert.Equal(new DateTime(2023, 3, 15), row["Datum"]);
            Assert.Equal("3200", row["Haben"]);
            Assert.Equal(1250.50m, row["Betrag"]);
            Assert.Equal(true, row["MwstBrutto"]);
            // Together with the next test, this shows that the cash-flow value comes from the flag
            // list F1,F4,X2: F1 and F4 give 5, and X2 adds nothing.
            Assert.Equal(5, row["GeldflussTeilnahme"]);
            // A line of eleven fields carries no cash-flow field.
            Assert.Equal(0, journal.Rows[1]["GeldflussTeilnahme"]);
            Assert.Equal("6000", analytical.Rows[0]["Konto"]);
            Assert.Equal(100m, analytical.Rows[0]["Soll"]);
        }

        [Fact]
        public void Cash_flow_flag_of_two_digits_is_read_whole()
        {
            // Here F1 and F16 give 17. That only works if 16 is read as one number; read as 1 and
            // 6, the flags would give 8.
            ElnoVanBizToDatapool biz = ElnoVanBizToDatapool.ReadFromXml(Upload(journal: "1;17;B;15.03.2023;1020;3200;1250.50;1;92.50;1;5;F1,F16"));
            biz.BusinessYear = 2023;

            DataTable journal = biz.GetDataTableJournal(new StoreDataToSqlServer(string.Empty));

            Assert.Equal(17, journal.Rows[0]["GeldflussTeilnahme"]);
        }

        [Theory]
        [InlineData("8", Journal, "1;10;1000;0;Kasse", "1500;1;2;3;4;5;6;7", 24)]                            // header of another office
        [InlineData("7", "", "1;10;1000;0;Kasse", "1500;1;2;3;4;5;6;7", 21)]                                 // no journal
        [InlineData("7", "3;17;B;15.03.2023;1020;3200;1;1;0;1;5", "1;10;1000;0;Kasse", "1500;1;2;3;4;5;6;7", 23)] // not a journal record
        [InlineData("7", "1;17;B;15.03.2022;1020;3200;1;1;0;1;5", "1;10;1000;0;Kasse", "1500;1;2;3;4;5;6;7", 24)] // dated in another year
        [InlineData("7", Journal, "1;10;10-00;0;Kasse", "1500;1;2;3;4;5;6;7", 25)]                            // account no number
        [InlineData("7", Journal, "1;10;1000;0;Kasse", "1500;1;2;3;4;5;6;7\n1500;1", 22)]                     // last section, line too short
        public void Faulty_upload_is_refused_before_anything_is_stored(string office, string journal, string accounts, string fixedAssets, int state)
        {
            ElnoVanBizToDatapool biz = ElnoVanBizToDatapool.ReadFromXml(Upload(office, journal, accounts, fixedAssets));

            // Office 7, client 1234 and year 2023 match a sound header, so only the broken part
            // decides the code. Note that a foreign office and a foreign year both give 24.
            Assert.Equal(state, biz.DispatchElnoVanBiz(Guid.NewGuid(), 7, 1234, 2023, string.Empty));
        }
    }
}
