/*
 * xUnit tests drive the program's purchase, return, stock, alarm and report forms against a
 * database that Setup seeds with two goods priced 8 to sell and 2.5 at cost. Each test calls Setup
 * first. The tests then build state through the helpers in the order the program needs: Purchase
 * or Return put stock into or take it out of a warehouse, Order opens a table and takes stock, and
 * Checkout settles the bill. Results are read back from the forms' bound grids and labels, or
 * straight from the tables with SQL. Two static values are shared across steps:
 * ParamInfo.COUNTER_ID is switched to "02" and back to "01", and DataGridViewToExcel.ExportPath is
 * set and then cleared.
 */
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
        /// <summary>
        /// Convert.ToDecimal of the scalar, so a query that finds no row does not yield 0.
        /// </summary>
        static decimal Dec(string sql, params SQLiteParameter[] p) => Convert.ToDecimal(Scalar(sql, p));
        /// <summary>
        /// Reads the stock of one goods in place 01; the main warehouse's stock is read from
        /// TBMenuList instead.
        /// </summary>
        static decimal PlaceStock(int menu) => Dec("select Stock from TBPlaceGoods where PlaceID='01' and MenuID=@m", new SQLiteParameter("@m", menu));
        /// <summary>
        /// Matches the date part of manifest numbers such as JH + yyyyMMdd + 001.
        /// </summary>
        static string Today => DateTime.Now.ToString("yyyyMMdd");

        /// <summary>The login's system settings, a dining area, a class and two stock goods made in place 01 (the
        /// columns GoodsS.btnSave writes), with their TBPlaceGoods rows (no screen of the program creates these; the stock
        /// code only updates them).</summary>
        static void Setup()
        {
            Ui.NewDb();
            // Runs after the database is created, so the settings come from that new database.
            new GlovalFunction().SetSystemConfig();
            // ClassID 3 is the class the goods rows below refer to.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,@n,@n,3,1,3,0)", new SQLiteParameter("@n", "酒水"));
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableArea (AreaName0,AreaName1,OrderID,PlaceID) values (@n,@n,1,'01')", new SQLiteParameter("@n", "大厅"));
            foreach (int id in new[] { 1001, 1002 })
            {
                // SPrice 8 drives every takings figure below (for example 2 × 8 = 16), CPrice 2.5
                // is the cost, AlarmStock 5 is the alarm level, and IsStock 1 marks the goods as
                // stock-counted.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,useYn,Stock,IsHotMenu) " +
                    "values (@id,@n,@n,@n,3,3,8,2.5,2.5,0,1,'','',1,'01',0,1,5,1,0,0,0,1,0,0,0,0)",
                    new SQLiteParameter("@id", id), new SQLiteParameter("@n", "G" + id));
                // Each place row starts at stock 0 with alarm level 5; purchases and orders only
                // change these existing rows.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) values ('01',@id,1,0,5,1)", new SQLiteParameter("@id", id));
            }
        }

        /// <summary>Picks a goods row in the candidate grid as a click does. (Under Mono, removing a bound grid row after
        /// 添加 drops the grid's last row rather than the picked one, so the tests pick the last candidate first.)</summary>
        static void Pick(Form f, int menu)
        {
            DataGridView grid = Ui.Get<DataGridView>(f, "gvGoods0");
            // Rows are matched by comparing MenuID as text; First throws if no candidate row has
            // the id.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["MenuID"].Value.ToString() == menu.ToString()).Cells["MenuID"];
            // The handler is called with null sender and args, so it must work only from
            // CurrentCell.
            Ui.Call(f, "gvGoods0_CellMouseClick", null, null);
        }

        /// <summary>PurchaseS in new-record mode: warehouse, lines (MenuID, amount, unit price), 采购确认. Returns the boxes shown.</summary>
        static List<string> Purchase(string depot, bool newCost, params (int menu, string amount, string price)[] lines)
        {
            List<string> seen = new List<string>();
            using (PurchaseS f = new PurchaseS(""))
            {
                // Showing the form raises its Load event before any control is set.
                seen.AddRange(Ui.Answering(() => f.Show()));
                // "01" is place 01, which keeps stock in TBPlaceGoods; "00" is the main warehouse,
                // which keeps stock in TBMenuList.Stock.
                seen.AddRange(Ui.Answering(() => Ui.Get<ComboBox>(f, "cmbInDepot").SelectedValue = depot));
                // When checked, saving also writes the line's unit price as the goods' CPrice (4
                // at 3 sets CPrice to 3).
                Ui.Get<CheckBox>(f, "chkPrice").Checked = newCost;
                foreach (var l in lines)
                {
                    Pick(f, l.menu);
                    // Amount and unit price are typed as text, as the cashier would enter them, so
                    // part quantities like "2.5" go through the form's own parsing.
                    Ui.Get<Control>(f, "txtAmount").Text = l.amount;
                    Ui.Get<Control>(f, "txtSPrice").Text = l.price;
                    seen.AddRange(Ui.Answering(() => Ui.Call(f, "btnAdd_Click", null, EventArgs.Empty)));
                }
                // Saving writes the manifest head, its lines and the stock change in one click.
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
                // No unit price is typed; the line takes the cost the pick fills in, so returning
                // 4 at 2.5 yields 10.
                Pick(f, menu);
                Ui.Get<Control>(f, "txtAmount").Text = amount;
                // An amount above the stock shows a refusal here, and then saving shows a second
                // box because no line was added.
                seen.AddRange(Ui.Answering(() => Ui.Call(f, "btnAdd_Click", null, EventArgs.Empty)));
                seen.AddRange(Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty)));
            }
            return seen;
        }

        /// <summary>Orders dishes on a table (made free if new) through TouchInfo.AddConsum, the terminal order: it opens
        /// the table, writes TBConsumList and takes the stock. Items are MenuID↓count↓0↓ joined by ↕. Returns the bill number.</summary>
        static string Order(string table, string items)
        {
            // The table row is inserted only the first time it is used; later orders on the same
            // table reuse it.
            if (Scalar("select count(*) from TBTableList where TableID=@t", new SQLiteParameter("@t", table)).ToString() == "0")
            {
                // TableState 1 is the state Checkout expects to find again once the bill is
                // settled.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,CheckInTime,UserID) values (@t,@t,@t,1,1,1,'','',0,0,1,'2020-01-01 00:00:00','')",
                    new SQLiteParameter("@t", table));
            }
            // The argument is the table id, then ↕, then the items; 1 is the success result
            // asserted.
            Assert.Equal(1, new TouchInfo().AddConsum(table + "↕" + items));
            // The bill number is read back from the table row that AddConsum filled in.
            return Scalar("select InputID from TBTableList where TableID=@t", new SQLiteParameter("@t", table)).ToString();
        }

        static void Set(Form f, string box, string text) => Ui.Get<Control>(f, box).Text = text;
        static void Click(Form f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);

        /// <summary>Settles a table in the touch checkout CheckOutST; pay enters the payment as the cashier does.</summary>
        static void Checkout(string table, Action<Form> pay)
        {
            using (Form f = new TortaVo.RENRONIX.OBRILIO.CheckOutST(table))
            {
                // Opening the checkout for an open table must raise no box.
                Assert.Empty(Ui.Answering(() => f.Show()));
                // Boxes raised while paying are answered but not checked; each test checks the
                // effect instead.
                Ui.Answering(() => pay(f));
            }
            // A settled table is back in state 1.
            Assert.Equal("1", Scalar("select TableState from TBTableList where TableID=@t", new SQLiteParameter("@t", table)).ToString());
        }

        static void Cash(Form f, string tendered)
        {
            // The tendered sum is typed before OK. For example, 30 tendered against 25 still due
            // leaves 5 change.
            Set(f, "txtPriceF", tendered);
            Click(f, "btnOK_Click");
        }

        /// <summary>
        /// The cast holds only for grids bound to a DataTable, which every report grid used here
        /// is.
        /// </summary>
        static DataTable Rows(DataGridView grid) => (DataTable)grid.DataSource;

        [Fact]
        public void PurchaseAddsStockToTheChosenWarehouse()
        {
            Setup();
            // Payables are the sum of line totals: 10 × 2.5 + 3 × 2 = 25 + 6 = 31.
            Assert.Equal(new[] { "采购进货信息保存成功！" }, Purchase("01", false, (1002, "10", "2.5"), (1001, "3", "2")));
            DataRow head = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBManifest").Rows[0];
            Assert.Equal("JH" + Today + "001", head["ManifestID"]);
            Assert.Equal(("01", "00", 31m), (head["InDepot"].ToString(), head["OutDepot"].ToString(), Convert.ToDecimal(head["Payables"])));
            // Price stores the line total, not the unit price: 10 × 2.5 = 25.
            Assert.Equal(25m, Dec("select Price from TBManifestList where MenuID=1002"));
            Assert.Equal(10m, PlaceStock(1002));
            Assert.Equal(3m, PlaceStock(1001));
            // A purchase into place 01 leaves the main warehouse stock in TBMenuList untouched.
            Assert.Equal(0m, Dec("select Stock from TBMenuList where MenuID=1002"));

            // The main warehouse keeps its stock in TBMenuList; 调整成本价 also stores the new cost price. The next number follows.
            Assert.Equal(new[] { "采购进货信息保存成功！" }, Purchase("00", true, (1002, "4", "3")));
            Assert.Equal((4m, 3m), (Dec("select Stock from TBMenuList where MenuID=1002"), Dec("select CPrice from TBMenuList where MenuID=1002")));
            // The main-warehouse purchase leaves place 01 at its earlier 10.
            Assert.Equal(10m, PlaceStock(1002));
            // A second purchase on the same day takes the next three-digit number.
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from TBManifest where ManifestID=@id", new SQLiteParameter("@id", "JH" + Today + "002"))));
        }

        [Fact]
        public void ReturnTakesStockBackAndNeverMoreThanThereIs()
        {
            Setup();
            Purchase("01", false, (1002, "10", "2.5"));
            // More than the 10 in stock is refused before any line is added.
            Assert.Equal(new[] { "退货数量不能大于现库存数量！", "请设定要进行退货的商品信息！" }, Return("01", 1002, "12"));
            // A refused return must leave no TH manifest behind.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from TBManifest where ManifestID like 'TH%'")));

            Assert.Equal(new[] { "采购退货信息保存成功！" }, Return("01", 1002, "4"));
            DataRow head = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBManifest where ManifestID like 'TH%'").Rows[0];
            // The return goes out of place 01, and its receivables are 4 × 2.5 = 10.
            Assert.Equal(("TH" + Today + "001", "01", 10m), (head["ManifestID"].ToString(), head["OutDepot"].ToString(), Convert.ToDecimal(head["Receivables"])));
            // 10 bought less 4 returned leaves 6.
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
                // Editing the amount cell raises no box and recomputes the line total at once.
                Assert.Empty(Ui.Answering(() => r1002.Cells["Amount"].Value = "15"));
                // The cell shows "38" for 15 × 2.5, while the saved Price below is 37.5.
                Assert.Equal("38", r1002.Cells["Price"].Value);
                // The current cell chooses the line that btnDel removes.
                lines.CurrentCell = lines.Rows.Cast<DataGridViewRow>().First(r => r.Cells["GoodsID"].Value.ToString() == "1001").Cells["GoodsName"];
                Ui.Call(f, "btnDel_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "采购进货信息保存成功！" }, Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty)));
            }
            // The saved edit moves stock only by the difference, 15 − 10 = +5, so 10 becomes 15.
            Assert.Equal(15m, PlaceStock(1002));
            // The removed line's 3 are taken back out of stock, leaving 0.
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
            Order("01", "1002↓2↓0↓");
            // 2 × 8 = 16 due, paid exactly in cash.
            Checkout("01", f => Cash(f, "16"));
            // 10 bought − 4 returned − 2 sold = 4.
            Assert.Equal(4m, PlaceStock(1002));

            using (TotalStockM f = new TotalStockM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Ui.Get<ComboBox>(f, "cmbPlace").SelectedValue = "01";
                Assert.Empty(Ui.Answering(() => Ui.Call(f, "btnFind_Click", null, EventArgs.Empty)));
                DataRow r = Rows(Ui.Get<DataGridView>(f, "gvGoods")).Select("MenuID=1002")[0];
                // Stock0 is worked back from today's moves: 4 − 10 bought + 4 returned + 2 sold =
                // 0. Returns and sales are shown as negatives, and jine is 2 × 8 = 16.
                Assert.Equal(("10", "-4", "-2", "16", "4", "0"), (r["Caigou"].ToString(), r["Tuihuo"].ToString(), r["shuliang"].ToString(), r["jine"].ToString(), r["Stock"].ToString(), r["Stock0"].ToString()));
                // A part quantity (2.5 bought today) is worked back as well.
                r = Rows(Ui.Get<DataGridView>(f, "gvGoods")).Select("MenuID=1001")[0];
                Assert.Equal((2.5m, 0m), (Convert.ToDecimal(r["Stock"]), Convert.ToDecimal(r["Stock0"])));
            }
        }

        [Fact]
        public void AlarmListsOnlyStockAtOrBelowItsAlarmLevel()
        {
            Setup();
            // Place 01 ends with 1002 at 5 and 1001 at 6.
            Purchase("01", false, (1002, "5", "2.5"), (1001, "6", "2"));
            // Only the main warehouse gets 9 of 1001; 1002 stays at 0 there.
            Purchase("00", false, (1001, "9", "2"));
            using (AlarmStockM f = new AlarmStockM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                // Main warehouse: 1002 holds 0, 1001 holds 9 against an alarm level of 5.
                Assert.Equal(new[] { "1002" }, Rows(Ui.Get<DataGridView>(f, "gvGoods")).Rows.Cast<DataRow>().Select(r => r["MenuID"].ToString()));
                Ui.Get<ComboBox>(f, "cmbPlace").SelectedValue = "01";
                Assert.Empty(Ui.Answering(() => Ui.Call(f, "btnFind_Click", null, EventArgs.Empty)));
                DataRow r = Rows(Ui.Get<DataGridView>(f, "gvGoods")).Rows.Cast<DataRow>().Single();
                // 5 equals the alarm level, so 1002 is listed; 1001 at 6 is above it and is left
                // out.
                Assert.Equal(("1002", "5", "5"), (r["MenuID"].ToString(), r["AlarmStock"].ToString(), r["Stock"].ToString()));
            }
        }

        [Fact]
        public void SettledBillReportListsTheCountersSettledBillsWithTheirSum()
        {
            Setup();
            // Stock of 20 each covers every order below.
            Purchase("01", false, (1002, "20", "2"), (1001, "20", "2"));
            // Bill a is 2 × 8 + 1 × 8 = 24, paid with 50.
            string a = Order("01", "1001↓2↓0↓↕1002↓1↓0↓");
            Checkout("01", f => Cash(f, "50"));
            // Bill b is 3 × 8 = 24.
            string b = Order("02", "1002↓3↓0↓");
            Checkout("02", f => Cash(f, "24"));
            string c = Order("03", "1002↓1↓0↓");
            ParamInfo.COUNTER_ID = "02";                  // settled at another counter
            Checkout("03", f => Cash(f, "8"));
            // Restored so the remaining steps run at counter 01.
            ParamInfo.COUNTER_ID = "01";
            Order("04", "1001↓1↓0↓");                     // still open: no settled bill
            using (QueryCheckOutM f = new QueryCheckOutM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                // Only bills a and b are settled at counter 01, so the sum is 24 + 24 = 48; c and
                // the open table 04 are not listed.
                GridViewSummaryCheck(f, new[] { a, b }, 48m);
                DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
                bills.CurrentCell = bills.Rows.Cast<DataGridViewRow>().First(r => r.Cells["InputID"].Value.ToString() == a).Cells["InputID"];
                Ui.Call(f, "gvManifest_CellMouseClick", null, null);
                // Clicking bill a lists its lines, each priced as count × 8: 2 × 8 = 16 and 1 × 8
                // = 8.
                Assert.Equal(new[] { "G1001 2 16", "G1002 1 8" }, Rows(Ui.Get<DataGridView>(f, "gvConsum")).Rows.Cast<DataRow>().Select(r => r["MenuName"] + " " + r["Counts"] + " " + r["Price"]));

                // A bill number typed in narrows the list; the sum row follows.
                Ui.Get<Control>(f, "txtID").Text = b;
                Ui.Call(f, "btnFind_Click", null, EventArgs.Empty);
                GridViewSummaryCheck(f, new[] { b }, 24m);

                // The other counter's bill is listed when that counter is picked in 收银台.
                ComboBox counter = Ui.Get<ComboBox>(f, "cmbCount");
                Assert.True(counter.Visible);
                // Index 1 is the entry that lists bill c, the one settled while COUNTER_ID was
                // "02".
                counter.SelectedIndex = 1;
                // The bill number is cleared so it does not narrow the other counter's list.
                Ui.Get<Control>(f, "txtID").Text = "";
                Ui.Call(f, "btnFind_Click", null, EventArgs.Empty);
                GridViewSummaryCheck(f, new[] { c }, 8m);
            }
        }

        static void GridViewSummaryCheck(Form f, string[] ids, decimal sum)
        {
            DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
            // Both sides are sorted, so the grid's row order does not matter.
            Assert.Equal(ids.OrderBy(i => i), bills.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["InputID"].Value.ToString()).OrderBy(i => i));
            // The sum row is taken as the form's only other top-level grid; Single throws if there
            // is not exactly one.
            DataGridView sumRow = f.Controls.OfType<DataGridView>().Single(g => g != bills);
            // ConsumPrice in the sum row's first row holds the total of the listed bills.
            Assert.Equal(sum, Convert.ToDecimal(sumRow.Rows[0].Cells["ConsumPrice"].Value));
        }

        [Fact]
        public void MergedBillShowsTheLinesOfEveryTableInItsGroup()
        {
            Setup();
            string a = Order("01", "1001↓1↓0↓");
            Order("02", "1002↓2↓0↓");
            // 合并账单: table 02 joins table 01 in MergerTable, then one checkout settles the group.
            using (var m = new TortaVo.RENRONIX.OBRILIO.MergerTable("01"))
            {
                Assert.Empty(Ui.Answering(() => m.Show()));
                TreeView free = Ui.Get<TreeView>(m, "tvTable1");
                // Tables sit one level under the area nodes, so the search flattens child nodes
                // and picks the one named "02".
                free.SelectedNode = free.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "02");
                Click(m, "btnTable1_Click");
                // Confirming the merge raises exactly one box.
                Assert.Single(Ui.Answering(() => Click(m, "btnOK_Click")));
            }
            // The group owes 1 × 8 + 2 × 8 = 24, paid from table 01 alone.
            Checkout("01", f => Cash(f, "24"));
            using (QueryCheckOutM f = new QueryCheckOutM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
                bills.CurrentCell = bills.Rows.Cast<DataGridViewRow>().First(r => r.Cells["InputID"].Value.ToString() == a).Cells["InputID"];
                Ui.Call(f, "gvManifest_CellMouseClick", null, null);
                // Each line keeps the table it was ordered on in TableID1, so the merged bill
                // shows both tables.
                Assert.Equal(new[] { "01 G1001", "02 G1002" }, Rows(Ui.Get<DataGridView>(f, "gvConsum")).Rows.Cast<DataRow>().Select(r => r["TableID1"] + " " + r["MenuName"]));
            }
        }

        [Fact]
        public void TakingsTotalEachKindOfPaymentOverTheChosenDays()
        {
            Setup();
            // 40 due: a 10 coupon, 5 by bank card, 30 cash tendered (5 change).
            Order("01", "1001↓5↓0↓");
            Checkout("01", f =>
            {
                Set(f, "txtZFDJJ", "10"); Click(f, "btnOKDJJ_Click");
                Set(f, "txtZFYH", "5"); Set(f, "txtNunYH", "6222"); Click(f, "btnOKYH_Click");
                // After the coupon and card, 40 − 10 − 5 = 25 is still due, and 30 tendered leaves
                // 5 change.
                Cash(f, "30");
            });
            // 16 due, priced freely (抹零) at 15.
            Order("02", "1002↓2↓0↓");
            Checkout("02", f => { Click(f, "btnPrice_Click"); Set(f, "txtJEDJ", "15"); Click(f, "btnOKDJ_Click"); });
            // 8 due, free of charge (免单).
            Order("03", "1002↓1↓0↓");
            Checkout("03", f => { Set(f, "txtMemo", "店长请客"); Click(f, "btnMian_Click"); });
            // A bill opened yesterday at noon.
            string old = Order("04", "1002↓1↓0↓");
            Checkout("04", f => Cash(f, "8"));
            // Moving StrTime to yesterday's noon takes bill 04 out of today's range and into
            // yesterday's.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update TBCheckIn set StrTime=@t where InputID=@id",
                new SQLiteParameter("@t", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 12:00:00")), new SQLiteParameter("@id", old));
            // 8 due, settled at another counter.
            Order("05", "1002↓1↓0↓");
            ParamInfo.COUNTER_ID = "02";
            Checkout("05", f => Cash(f, "8"));
            ParamInfo.COUNTER_ID = "01";
            using (QueryMoneyM f = new QueryMoneyM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                // Consumption is 40 + 16 + 8 = 64 for bills 01 to 03. Cash is 25 + 15 = 40,
                // discount is 16 − 15 = 1, and the 5 entered through the bank-card fields shows
                // under IC卡.
                Assert.Equal("消费金额：64.0  现金：40.0  优惠券：10.0  会员卡：0.0  IC卡：5.0  挂账：0.0  折扣：1.0  免单：0.0  发票：0.0", Ui.Get<Label>(f, "lbMsg").Text);
                // Three of today's bills were settled at counter 01; bill 04 now falls on
                // yesterday and bill 05 belongs to counter 02.
                Assert.Equal(3, Rows(Ui.Get<DataGridView>(f, "gvManifest")).Rows.Count);

                // The other counter's takings are shown when that counter is picked in 收银台.
                ComboBox counter = Ui.Get<ComboBox>(f, "cmbCount");
                Assert.True(counter.Visible);
                counter.SelectedIndex = 1;
                Click(f, "btnFind_Click");
                // Counter 02 holds only bill 05: 8 due, paid in cash.
                Assert.StartsWith("消费金额：8.0  现金：8.0", Ui.Get<Label>(f, "lbMsg").Text);
                // Switched back so the yesterday query covers counter 01, where bill 04 was
                // settled.
                counter.SelectedIndex = 0;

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
            string a = Order("01", "1001↓2↓0↓");
            Checkout("01", f => Cash(f, "20"));
            // A unique temp file keeps each run from reading an earlier export.
            string path = Path.Combine(Path.GetTempPath(), "renronix-" + Guid.NewGuid().ToString("N") + ".csv");
            // ExportPath is static, so it is cleared in finally along with the file.
            DataGridViewToExcel.ExportPath = path;
            try
            {
                using (QueryCheckOutM f = new QueryCheckOutM())
                {
                    Assert.Empty(Ui.Answering(() => f.Show()));
                    Ui.Call(f, "btnExcel_Click", null, EventArgs.Empty);
                }
                string[] csv = File.ReadAllLines(path);
                // A leading byte-order mark is trimmed so the header check holds whether or not
                // the file begins with one.
                Assert.Equal("\"账单号\"", csv[0].Split(',')[0].Trim('\uFEFF'));
                // One header line plus the single settled bill.
                Assert.Equal(2, csv.Length);
                Assert.StartsWith("\"" + a + "\",\"", csv[1]);
                // The bill's total is 2 × 8 = 16.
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
