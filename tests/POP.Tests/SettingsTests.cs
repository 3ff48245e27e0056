/*
 * Tests how ConfigMng stores the add-on's settings. They go in POP_Configuration rows keyed by
 * AppID and EntryID, with [Text] and [Data] columns. Entry 1001 holds a string of flag digits,
 * while 1002 and 1004 hold colon-separated values read by position. The tests seed raw rows with
 * Store and write ConfigApp objects with Write, in a committed transaction. They then compare
 * ReadConfig and the stored text. Rows of other apps, and entries the settings do not cover, must
 * survive a write.
 */
using System;
using System.Data.SqlClient;
using MELDADEX.APP.Core.Shared;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// The add-on's settings through DataAccess.Config.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Commits after writing; without the commit, disposing the transaction would roll the
        /// write back.
        /// </summary>
        private static void Write(string cs, ConfigMng config, ConfigApp settings)
        {
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    config.WriteConfig(settings, tr);
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Inserts a raw row, turning null text or data into DBNull.
        /// </summary>
        private static void Store(string cs, int appId, int entry, string text, string data = null)
        {
            TestDatabase.Execute(cs, "INSERT INTO POP_Configuration (AppID, EntryID, [Text], [Data]) VALUES (@A, @E, @T, @D)",
                new SqlParameter("@A", appId), new SqlParameter("@E", entry), new SqlParameter("@T", (object)text ?? DBNull.Value),
                new SqlParameter("@D", (object)data ?? DBNull.Value));
        }

        /// <summary>
        /// Reads one column of app 7's entry; that is the app ID the tests give DataAccess. Gives
        /// null when the entry has no row.
        /// </summary>
        private static object Stored(string cs, int entry, string column = "[Text]")
        {
            return TestDatabase.Scalar(cs, $"SELECT {column} FROM POP_Configuration WHERE AppID = 7 AND EntryID = @E", new SqlParameter("@E", entry));
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            string cs = TestDatabase.Create();
            // Entry 1006 of app 7 and the flags of app 8 are not part of these settings; the
            // asserts at 488-490 show the write left them alone.
            Store(cs, 7, 1006, "kept", "kept data");
            Store(cs, 8, 1001, "111");
            ConfigMng config = new DataAccess(new SessionApp(cs), 7).Config;
            var settings = new ConfigApp
            {
                ItemChildReorder = true, ItemCheckMPQ = true, PlaceOrderOnRelease = true, SortEntries = 3, Ascending = true,
                DisableOrderNumberEditing = true, IsEnableAdvPOP = true, HideCostInformationOnTI = true,
                DoNotAllowChangePOWhenShipped = true, InvoiceCheckTotal = true, MatixLayoutCol = 8, MatixLayout2 = 1,
                MatixLayout3 = 5, HideMatrixHeader = true, AdvancedMatrix = true, PathPurchaseOrder = @"C:\po",
                PathTransferIn = "ti", PathTransferOut = "to", PathInvoice = "inv", PathCreditNote = "cn",
            };
            Write(cs, config, settings);

            // Strict equivalence: every setting comes back exactly as written.
            Assert.Equivalent(settings, config.ReadConfig(), strict: true);
            Assert.Equal("kept", Stored(cs, 1006));
            Assert.Equal("kept data", Stored(cs, 1006, "[Data]"));
            Assert.Equal("111", TestDatabase.Scalar(cs, "SELECT [Text] FROM POP_Configuration WHERE AppID = 8"));
        }

        [Fact]
        public void OnlyASqlServerStoreWritesTheFlags()
        {
            string cs = TestDatabase.Create();
            Store(cs, 7, 1001, "010");
            Store(cs, 7, 1002, "4:1:2:0");
            ConfigMng config = new DataAccess(new SessionApp(cs), 7).Config;
            // StoreType is shared session state; the finally block puts it back so other tests see
            // the usual store type.
            StoreDatabaseType before = ApplicationSession.Configuration.StoreType;
            try
            {
                ApplicationSession.Configuration.StoreType = StoreDatabaseType.Access;
                Write(cs, config, new ConfigApp { ItemChildReorder = true, MatixLayoutCol = 9, SortEntries = 2, PathInvoice = "inv" });
            }
            finally
            {
                ApplicationSession.Configuration.StoreType = before;
            }

            ConfigApp read = config.ReadConfig();
            // With the Access store type, only the path is written. Flags "010" still read as
            // child off and kit on, the column count stays 4, SortEntries stays 0, and no 1004
            // entry is made.
            Assert.Equal((false, true, 4, 0, "inv"), (read.ItemChildReorder, read.ItemKitReorder, read.MatixLayoutCol, read.SortEntries, read.PathInvoice));
            Assert.Null(Stored(cs, 1004));
        }

        [Fact]
        public void PackedFieldsAreReadByPosition()
        {
            string cs = TestDatabase.Create();
            Store(cs, 7, 1001, "1");
            // Column count 20, second layout 1, third layout 7, header flag 1.
            Store(cs, 7, 1002, "20:1:7:1");
            // Sort entry 2 in the second place and the inverted Ascending flag in the third.
            Store(cs, 7, 1004, "0:2:1");
            ConfigMng config = new DataAccess(new SessionApp(cs), 7).Config;

            ConfigApp read = config.ReadConfig();
            // A short flag string sets only the flags it holds.
            Assert.Equal((true, false, false), (read.ItemChildReorder, read.ItemKitReorder, read.ItemCheckMPQ));
            // Out-of-range matrix values (column count 20, third layout 7) are skipped.
            Assert.Equal((0, 1, 0, true), (read.MatixLayoutCol, read.MatixLayout2, read.MatixLayout3, read.HideMatrixHeader));
            // Ascending is stored inverted: "1" is descending.
            Assert.Equal((2, false), (read.SortEntries, read.Ascending));

            read.Ascending = true;
            read.MatixLayoutCol = 17;
            Write(cs, config, read);
            // Entry 1004 is now written in full with eleven fields, and Ascending true is stored
            // as 0.
            Assert.Equal("0:2:0:0:0:0:0:0:0:0:0", Stored(cs, 1004));
            Assert.Equal("17:1:0:1", Stored(cs, 1002));
            read = config.ReadConfig();
            Assert.Equal((true, 0), (read.Ascending, read.MatixLayoutCol));
        }
    }
}
