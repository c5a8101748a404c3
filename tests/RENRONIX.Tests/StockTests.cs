using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.IXVELIN.StockInfo;
using TortaVo.RENRONIX.IXVELIN.TotalCount;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>Stock and reports: purchases, returns, stock query, low-stock alarm, settled bills, takings, export.</summary>
    public class StockTests
    {
        static object Scalar(string sql, params SQLiteParameter[] p) => SqlHelper.ExecuteScalar(CommandType.Text, sql, p);
        static decimal Dec(string sql, params SQLiteParameter[] p) => Convert.ToDecimal(Scalar(sql, p));
        static decimal PlaceStock(int menu) => Dec("select Stock from TBPlaceGoods where PlaceID='01' and MenuID=@m", new SQLiteParameter("@m", menu));
        static string Today => DateTime.Now.ToString("yyyyMMdd");

        /// <summary>A supplier, a class and two stock goods made in place 01 (the columns GoodsS.btnSave writes), with their
        /// TBPlaceGoods rows (no screen of the program creates these; the stock code only updates them).</summary>
        static void Setup()
        {
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBSupplier (SupplierID,SupplierName0,SupplierName1) values (@id,@n,@n)",
                new SQLiteParameter("@id", "01"), new SQLiteParameter("@n", "供货商"));
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,@n,@n,3,1,3,0)", new SQLiteParameter("@n", "酒水"));
            foreach (int id in new[] { 1001, 1002 })
            {
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,useYn,Stock,IsHotMenu) " +
                    "values (@id,@n,@n,@n,3,3,8,2.5,2.5,0,1,'','',1,'01',0,1,5,1,0,0,0,1,0,0,0,0)",
                    new SQLiteParameter("@id", id), new SQLiteParameter("@n", "G" + id));
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) values ('01',@id,1,0,5,1)", new SQLiteParameter("@id", id));
            }
        }

        /// <summary>Picks a goods row in the candidate grid as a click does.</summary>
        static void Pick(Form f, int menu)
        {
            DataGridView grid = Ui.Get<DataGridView>(f, "gvGoods0");
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["MenuID"].Value.ToString() == menu.ToString()).Cells["MenuID"];
            Ui.Call(f, "gvGoods0_CellMouseClick", null, null);
        }

        /// <summary>PurchaseS in new-record mode: warehouse, lines (MenuID, amount, unit price), 采购确认. Returns the boxes shown.</summary>
        static List<string> Purchase(string depot, bool newCost, params (int menu, string amount, string price)[] lines)
        {
            List<string> seen = new List<string>();
            using (PurchaseS f = new PurchaseS(""))
            {
                seen.AddRange(Ui.Answering(() => f.Show()));
                seen.AddRange(Ui.Answering(() => Ui.Get<ComboBox>(f, "cmbInDepot").SelectedValue = depot));
                Ui.Get<CheckBox>(f, "chkPrice").Checked = newCost;
                foreach (var l in lines)
                {
                    Pick(f, l.menu);
                    Ui.Get<Control>(f, "txtAmount").Text = l.amount;
                    Ui.Get<Control>(f, "txtSPrice").Text = l.price;
                    seen.AddRange(Ui.Answering(() => Ui.Call(f, "btnAdd_Click", null, EventArgs.Empty)));
                }
                seen.AddRange(Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty)));
            }
            return seen;
        }

        /// <summary>ReturnsS in new-record mode; the unit price is the cost the click fills in.</summary>
        static List<string> Return(string depot, int menu, string amount)
        {
            List<string> seen = new List<string>();
            using (ReturnsS f = new ReturnsS(""))
            {
                seen.AddRange(Ui.Answering(() => f.Show()));
                seen.AddRange(Ui.Answering(() => Ui.Get<ComboBox>(f, "cmbOutDepot").SelectedValue = depot));
                Pick(f, menu);
                Ui.Get<Control>(f, "txtAmount").Text = amount;
                seen.AddRange(Ui.Answering(() => Ui.Call(f, "btnAdd_Click", null, EventArgs.Empty)));
                seen.AddRange(Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty)));
            }
            return seen;
        }

        /// <summary>Orders dishes on a table through TouchInfo.AddConsum (the terminal order: opens the free table, writes
        /// TBConsumList, takes the stock), then settles the bill with the statements and values CheckOutST.GetCheckOut
        /// (src/OBRILIO/CheckOutST.4.cs) writes for one table: the lines archived to TBEndConsumList with ZPrice = SPrice,
        /// TBConsumList cleared, TBCheckIn updated, the table freed. Money figures not given are 0.</summary>
        static string OrderAndSettle(string table, string items, int counter, int settleType, decimal cash, decimal ticket = 0, decimal card = 0, decimal ic = 0, decimal sale = 0, decimal suiyi = 0, decimal dj = 0, string group = "")
        {
            if (Scalar("select count(*) from TBTableList where TableID=@t", new SQLiteParameter("@t", table)).ToString() == "0")
            {
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,CheckInTime,UserID) values (@t,@t,@t,1,1,1,'','',0,0,1,'2020-01-01 00:00:00','')",
                    new SQLiteParameter("@t", table));
            }
            Assert.Equal(1, new TouchInfo().AddConsum(table + "↕" + items));
            GlovalFunction gf = new GlovalFunction();
            string id = Scalar("select InputID from TBTableList where TableID=@t", new SQLiteParameter("@t", table)).ToString();
            decimal price = Dec("select Amount from TBTableList where TableID=@t", new SQLiteParameter("@t", table));
            DataTable lines = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBConsumList where InputID=@id", new SQLiteParameter("@id", id));
            foreach (DataRow r in lines.Rows)
            {
                var p = new List<SQLiteParameter>();
                foreach (string c in new[] { "InputID", "OrderNo", "MenuID", "SPrice", "CPrice", "MPrice", "Rate", "BuyFlag", "TargetID", "BuyType", "Counts", "CountFlag", "InUser", "TerminalID", "Memos", "PlaceID", "MenuType", "UnitID", "ClassID" })
                    p.Add(new SQLiteParameter("@" + c, r[c].ToString()));
                p.Add(new SQLiteParameter("@ZPrice", r["SPrice"].ToString()));
                p.Add(new SQLiteParameter("@BuyTime", Convert.ToDateTime(r["BuyTime"]).ToString("yyyy-MM-dd HH:mm:ss")));
                p.Add(new SQLiteParameter("@SettleType", settleType));
                SqlHelper.ExecuteNonQuery(CommandType.Text, gf.GetInsertTBEndConsumList(), p.ToArray());
            }
            SqlHelper.ExecuteNonQuery(CommandType.Text, "delete from TBConsumList where InputID=@id", new SQLiteParameter("@id", id));
            var v = new Dictionary<string, object> {
                { "ConsumPrice", price }, { "BaseConsume", 0 }, { "Service", 0 }, { "SumShould", price }, { "CardDisCount", sale }, { "DisCountType", "" },
                { "DisCountCard", "" }, { "PointCard", "" }, { "PointNum", 0 }, { "SuiyiDisCount", suiyi }, { "DJDisCount", dj }, { "ReceivedCard", card },
                { "MenberID", "" }, { "CardID", "" }, { "ReceivedTicket", ticket }, { "ReceivedIC", ic }, { "ICCardNO", "" }, { "ReceivedCredit", 0 },
                { "CompanyID", "" }, { "IsSettle", 1 }, { "SettleType", settleType }, { "ReceivedCash", cash }, { "SumCost", 0 }, { "MPrice", 0 }, { "Memos", "" },
                { "EndTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "EndWorkTime", Today }, { "EndUserID", ParamInfo.USER_ID },
                { "EndPlaceID", ParamInfo.PLACE_ID }, { "EndCounterID", counter }, { "EndOrderID", 1 }, { "Invoice", 0 }, { "InputID", id } };
            SqlHelper.ExecuteNonQuery(CommandType.Text, gf.GetUpdateTBCheckInQuery(), v.Select(kv => new SQLiteParameter("@" + kv.Key, kv.Value)).ToArray());
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update TBCheckIn set GroupID=@g where InputID=@id", new SQLiteParameter("@g", group), new SQLiteParameter("@id", id));
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update TBTableList set TableState=1,InputID='',Amount=0 where TableID=@t", new SQLiteParameter("@t", table));
            return id;
        }

        static DataTable Rows(DataGridView grid) => (DataTable)grid.DataSource;

        [Fact]
        public void PurchaseAddsStockToTheChosenWarehouse()
        {
            Setup();
            Assert.Equal(new[] { "提示 OK" }, Purchase("01", false, (1002, "10", "2.5"), (1001, "3", "2")));
            DataRow head = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBManifest").Rows[0];
            Assert.Equal("JH" + Today + "001", head["ManifestID"]);
            Assert.Equal(("01", "00", 31m), (head["InDepot"].ToString(), head["OutDepot"].ToString(), Convert.ToDecimal(head["Payables"])));
            Assert.Equal(25m, Dec("select Price from TBManifestList where MenuID=1002"));
            Assert.Equal(10m, PlaceStock(1002));
            Assert.Equal(3m, PlaceStock(1001));
            Assert.Equal(0m, Dec("select Stock from TBMenuList where MenuID=1002"));

            // The main warehouse keeps its stock in TBMenuList; 更新成本 also stores the new cost price. The next number follows.
            Assert.Equal(new[] { "提示 OK" }, Purchase("00", true, (1002, "4", "3")));
            Assert.Equal((4m, 3m), (Dec("select Stock from TBMenuList where MenuID=1002"), Dec("select CPrice from TBMenuList where MenuID=1002")));
            Assert.Equal(10m, PlaceStock(1002));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from TBManifest where ManifestID=@id", new SQLiteParameter("@id", "JH" + Today + "002"))));
        }

        [Fact]
        public void ReturnTakesStockBackAndNeverMoreThanThereIs()
        {
            Setup();
            Purchase("01", false, (1002, "10", "2.5"));
            // More than the 10 in stock is refused before any line is added.
            Assert.Equal(new[] { "提示 OK", "提示 OK" }, Return("01", 1002, "12"));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from TBManifest where ManifestID like 'TH%'")));

            Assert.Equal(new[] { "提示 OK" }, Return("01", 1002, "4"));
            DataRow head = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBManifest where ManifestID like 'TH%'").Rows[0];
            Assert.Equal(("TH" + Today + "001", "01", 10m), (head["ManifestID"].ToString(), head["OutDepot"].ToString(), Convert.ToDecimal(head["Receivables"])));
            Assert.Equal(6m, PlaceStock(1002));
        }

        [Fact]
        public void EditingAPurchaseMovesStockByTheDifferenceAndRemovedLinesGoBack()
        {
            Setup();
            Purchase("01", false, (1002, "10", "2.5"), (1001, "3", "2"));
            using (PurchaseS f = new PurchaseS("JH" + Today + "001"))
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                DataGridView lines = Ui.Get<DataGridView>(f, "gvGoods1");
                DataGridViewRow r1002 = lines.Rows.Cast<DataGridViewRow>().First(r => r.Cells["GoodsID"].Value.ToString() == "1002");
                lines.CurrentCell = r1002.Cells["Amount"];
                r1002.Cells["Amount"].Value = "15";
                Assert.Equal("38", r1002.Cells["Price"].Value);
                lines.CurrentCell = lines.Rows.Cast<DataGridViewRow>().First(r => r.Cells["GoodsID"].Value.ToString() == "1001").Cells["GoodsName"];
                Ui.Call(f, "btnDel_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "提示 OK" }, Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty)));
            }
            Assert.Equal(15m, PlaceStock(1002));
            Assert.Equal(0m, PlaceStock(1001));
            Assert.Equal(37.5m, Dec("select Price from TBManifestList where MenuID=1002"));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from TBManifestList where MenuID=1001")));
        }

        [Fact]
        public void StockQueryShowsTodaysMovesAndWorksBackYesterdaysStock()
        {
            Setup();
            Purchase("01", false, (1002, "10", "2.5"), (1001, "2.5", "2"));
            Return("01", 1002, "4");
            OrderAndSettle("01", "1002↓2↓0↓", 1, 0, 16);
            Assert.Equal(4m, PlaceStock(1002));

            using (TotalStockM f = new TotalStockM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Ui.Get<ComboBox>(f, "cmbPlace").SelectedValue = "01";
                Assert.Empty(Ui.Answering(() => Ui.Call(f, "btnFind_Click", null, EventArgs.Empty)));
                DataRow r = Rows(Ui.Get<DataGridView>(f, "gvGoods")).Select("MenuID=1002")[0];
                Assert.Equal(("10", "-4", "-2", "16", "4", "0"), (r["Caigou"].ToString(), r["Tuihuo"].ToString(), r["shuliang"].ToString(), r["jine"].ToString(), r["Stock"].ToString(), r["Stock0"].ToString()));
                // A part quantity (2.5 bought today) is worked back as well.
                r = Rows(Ui.Get<DataGridView>(f, "gvGoods")).Select("MenuID=1001")[0];
                Assert.Equal(("2.5", "0"), (r["Stock"].ToString(), r["Stock0"].ToString()));
            }
        }

        [Fact]
        public void AlarmListsOnlyStockAtOrBelowItsAlarmLevel()
        {
            Setup();
            Purchase("01", false, (1002, "5", "2.5"), (1001, "6", "2"));
            Purchase("00", false, (1001, "9", "2"));
            using (AlarmStockM f = new AlarmStockM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                // Main warehouse: 1002 holds 0, 1001 holds 9 against an alarm level of 5.
                Assert.Equal(new[] { "1002" }, Rows(Ui.Get<DataGridView>(f, "gvGoods")).Rows.Cast<DataRow>().Select(r => r["MenuID"].ToString()));
                Ui.Get<ComboBox>(f, "cmbPlace").SelectedValue = "01";
                Assert.Empty(Ui.Answering(() => Ui.Call(f, "btnFind_Click", null, EventArgs.Empty)));
                DataRow r = Rows(Ui.Get<DataGridView>(f, "gvGoods")).Rows.Cast<DataRow>().Single();
                Assert.Equal(("1002", "5", "5"), (r["MenuID"].ToString(), r["AlarmStock"].ToString(), r["Stock"].ToString()));
            }
        }

        [Fact]
        public void SettledBillReportListsTheCountersSettledBillsWithTheirSum()
        {
            Setup();
            Purchase("01", false, (1001, "20", "2"), (1002, "20", "2"));
            string a = OrderAndSettle("01", "1001↓2↓0↓↕1002↓1↓0↓", 1, 0, 24);
            string b = OrderAndSettle("02", "1002↓3↓0↓", 1, 0, 24);
            OrderAndSettle("03", "1002↓1↓0↓", 2, 0, 8);
            new TouchInfo().AddConsum("04↕1001↓1↓0↓");   // still open: no settled bill
            using (QueryCheckOutM f = new QueryCheckOutM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                GridViewSummaryCheck(f, new[] { a, b }, 48m);
                DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
                bills.CurrentCell = bills.Rows.Cast<DataGridViewRow>().First(r => r.Cells["InputID"].Value.ToString() == a).Cells["InputID"];
                Ui.Call(f, "gvManifest_CellMouseClick", null, null);
                Assert.Equal(new[] { "G1001 2 16", "G1002 1 8" }, Rows(Ui.Get<DataGridView>(f, "gvConsum")).Rows.Cast<DataRow>().Select(r => r["MenuName"] + " " + r["Counts"] + " " + r["Price"]));

                // A bill number typed in narrows the list; the sum row follows.
                Ui.Get<Control>(f, "txtID").Text = b;
                Ui.Call(f, "btnFind_Click", null, EventArgs.Empty);
                GridViewSummaryCheck(f, new[] { b }, 24m);
            }
        }

        static void GridViewSummaryCheck(Form f, string[] ids, decimal sum)
        {
            DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
            Assert.Equal(ids.OrderBy(i => i), bills.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["InputID"].Value.ToString()).OrderBy(i => i));
            DataGridView sumRow = f.Controls.OfType<DataGridView>().Single(g => g != bills);
            Assert.Equal(sum, Convert.ToDecimal(sumRow.Rows[0].Cells["ConsumPrice"].Value));
        }

        [Fact]
        public void MergedBillShowsTheLinesOfEveryTableInItsGroup()
        {
            Setup();
            string a = OrderAndSettle("01", "1001↓1↓0↓", 1, 0, 8, group: "G1");
            string b = OrderAndSettle("02", "1002↓2↓0↓", 1, 0, 16, group: "G1");
            using (QueryCheckOutM f = new QueryCheckOutM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
                bills.CurrentCell = bills.Rows.Cast<DataGridViewRow>().First(r => r.Cells["InputID"].Value.ToString() == a).Cells["InputID"];
                Ui.Call(f, "gvManifest_CellMouseClick", null, null);
                Assert.Equal(new[] { "01 G1001", "02 G1002" }, Rows(Ui.Get<DataGridView>(f, "gvConsum")).Rows.Cast<DataRow>().Select(r => r["TableID1"] + " " + r["MenuName"]));
            }
        }

        [Fact]
        public void TakingsTotalPaymentsByKindAndLeaveFreeBillsOutOfCash()
        {
            Setup();
            OrderAndSettle("01", "1001↓5↓0↓", 1, 0, 25, ticket: 10, card: 5, sale: 2, suiyi: 1.5m);   // 40 due
            OrderAndSettle("02", "1002↓2↓0↓", 1, 1, 12, ic: 3, dj: 1);                               // 16 due, priced freely
            OrderAndSettle("03", "1002↓1↓0↓", 1, 2, 0);                                               // 8 due, free of charge
            string old = OrderAndSettle("04", "1002↓1↓0↓", 1, 0, 8);
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update TBCheckIn set StrTime=@t where InputID=@id",
                new SQLiteParameter("@t", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 12:00:00")), new SQLiteParameter("@id", old));
            using (QueryMoneyM f = new QueryMoneyM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Assert.Equal("消费金额：64.0  现金：37.0  优惠券：10.0  会员卡：5.0  IC卡：3.0  挂账：0.0  折扣：4.5  免单：0.0  发票：0.0", Ui.Get<Label>(f, "lbMsg").Text);
                DataTable bills = Rows(Ui.Get<DataGridView>(f, "gvManifest"));
                Assert.Equal(3, bills.Rows.Count);
                Assert.Equal("0", bills.Select("SettleType1='免单'")[0]["ReceivedCash"].ToString());

                // 昨天 picks yesterday's bill only.
                Ui.Call(f, "label_Click", Ui.Get<Label>(f, "lbYesterday"), EventArgs.Empty);
                Assert.Equal(new[] { old }, Rows(Ui.Get<DataGridView>(f, "gvManifest")).Rows.Cast<DataRow>().Select(r => r["InputID"].ToString()));
                Assert.StartsWith("消费金额：8.0  现金：8.0", Ui.Get<Label>(f, "lbMsg").Text);
            }
        }

        [Fact]
        public void ReportsExportTheirGridToAFileExcelOpens()
        {
            Setup();
            string a = OrderAndSettle("01", "1001↓2↓0↓", 1, 0, 16);
            string path = Path.Combine(Path.GetTempPath(), "renronix-" + Guid.NewGuid().ToString("N") + ".csv");
            DataGridViewToExcel.ExportPath = path;
            try
            {
                using (QueryCheckOutM f = new QueryCheckOutM())
                {
                    Assert.Empty(Ui.Answering(() => f.Show()));
                    Ui.Call(f, "btnExcel_Click", null, EventArgs.Empty);
                }
                string[] csv = File.ReadAllLines(path);
                Assert.Equal("\"账单号\"", csv[0].Split(',')[0].Trim('\uFEFF'));
                Assert.Equal(2, csv.Length);
                Assert.StartsWith("\"" + a + "\",\"", csv[1]);
                Assert.Contains("\"16\"", csv[1]);
            }
            finally
            {
                DataGridViewToExcel.ExportPath = null;
                File.Delete(path);
            }
        }
    }
}
