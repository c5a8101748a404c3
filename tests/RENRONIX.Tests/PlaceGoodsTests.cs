/*
 * Runs one dish through the program on a new database. GoodsS creates it as a stocked item and
 * PurchaseS buys ten into depot 00. The touch forms then open table A1, order two portions and
 * settle the bill. After that the stock and alarm grids are checked, Guqing marks the dish sold
 * out, and an order for it at M1 is refused. Each step reads what the step before wrote, so the
 * steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.IXVELIN.BaseInfo;
using TortaVo.RENRONIX.IXVELIN.StockInfo;
using TortaVo.RENRONIX.OBRILIO;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>
    /// A dish made in GoodsS (PlaceID "00", stocked as 总仓库) is bought into 总仓库, sold at a touch table, sold out in 沽清.
    /// </summary>
    public class PlaceGoodsTests
    {
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);
        static void Sql(string sql) => SqlHelper.ExecuteNonQuery(CommandType.Text, sql);
        static void Click(Form f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);
        static void Set(Form f, string control, string text) => Ui.Get<Control>(f, control).Text = text;
        /// <summary>
        /// The grid's DataSource is read back as the DataTable the form bound, so rows can be
        /// looked up with Select.
        /// </summary>
        static DataTable Grid(Form f) => (DataTable)Ui.Get<DataGridView>(f, "gvGoods").DataSource;

        [Fact]
        public void GoodsDishIsBoughtSoldAtATableAndSoldOut()
        {
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            Sql("insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'面食','面食',3,1,3,0)");
            Sql("insert into TBTableArea (AreaID,AreaName0,AreaName1,OrderID,PlaceID) values (1,'大厅','大厅',1,'01')");
            Sql("insert into TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) values (2,'快餐','快餐',1,0,0)");
            // M1 has table type 2, 快餐, and stays free until the last step orders at it.
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values " +
                "('A1','A1','A1',1,1,1,'','',0,0,1,''),('M1','M1','M1',1,2,1,'','',0,0,2,'')");

            using (GoodsS f = new GoodsS("3", ""))
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Set(f, "txtID", "1001");
                Set(f, "txtName0", "牛肉面");
                Set(f, "txtSPrice", "12");
                Set(f, "txtCPrice", "5");
                // The dish must be stocked for the purchase, stock and sell-out steps below to see
                // it. The alarm level 9 is above the 8 left at the end.
                Ui.Get<CheckBox>(f, "chkIsStock").Checked = true;
                Set(f, "txtAlarmStock", "9");
                Assert.Equal(new[] { "商品信息新建成功！" }, Ui.Answering(() => Click(f, "btnSave_Click")));
            }
            using (PurchaseS f = new PurchaseS(""))
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Assert.Equal("00", Ui.Get<ComboBox>(f, "cmbInDepot").SelectedValue);
                DataGridView goods = Ui.Get<DataGridView>(f, "gvGoods0");
                // The handler is then called with null arguments, so the row to add is picked by
                // setting CurrentCell first.
                goods.CurrentCell = goods.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["MenuID"].Value.ToString() == "1001").Cells["MenuID"];
                Ui.Call(f, "gvGoods0_CellMouseClick", null, null);
                Set(f, "txtAmount", "10");
                Assert.Empty(Ui.Answering(() => Click(f, "btnAdd_Click")));
                Assert.Equal(new[] { "采购进货信息保存成功！" }, Ui.Answering(() => Click(f, "btnSave_Click")));
            }

            // Table A1 opened for two and two 牛肉面 sent from the touch order form.
            CheckInST checkIn = new CheckInST("A1", "1");
            Assert.Empty(Ui.Answering(() =>
            {
                checkIn.Show();
                Set(checkIn, "txtMan", "2");
                Click(checkIn, "btnOK_Click");
            }));
            AddConsumST order = new AddConsumST("A1", "0");
            List<string> slips = Ui.Slips(() => Assert.Empty(Ui.Answering(() =>
            {
                order.Show();
                // SelectedValue is set as a long because System.Data.SQLite reads integer columns
                // as Int64. Cell (0,0) then holds the only dish in class 3, and it is clicked
                // twice for two portions.
                Ui.Get<ComboBox>(order, "cmbClass").SelectedValue = 3L;
                Ui.Call(order, "gvMenu_CellClick", null, new DataGridViewCellEventArgs(0, 0));
                Ui.Call(order, "gvMenu_CellClick", null, new DataGridViewCellEventArgs(0, 0));
                Click(order, "btnOK_Click");
            })));
            // The slip is the report stub's text: the report name, parameters T1 and T2, a blank
            // line, then each data row joined by two spaces. The join leaves two trailing spaces
            // after the empty last field.
            Assert.Equal("AddConsum58\nT1: 点菜单 (A1)\nT2: []\n\n牛肉面  2/份  ", Assert.Single(slips));
            // The two clicks make one TBConsumList row with Counts 2, placed at 00 like the dish.
            Assert.Equal("1001|2|00", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select MenuID,Counts,PlaceID from TBConsumList").Rows.Cast<DataRow>().Single().ItemArray));
            using (CheckOutST f = new CheckOutST("A1"))
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                // 2 × 12 = 24.0 is due, and paying exactly 24 leaves nothing over.
                Assert.Equal("24.0", Ui.Get<Control>(f, "txtPriceY").Text);
                Set(f, "txtPriceF", "24");
                Ui.Answering(() => Click(f, "btnOK_Click"));
            }
            Assert.Equal(24m, Convert.ToDecimal(Scalar("select ReceivedCash from TBCheckIn where TableID='A1' and IsSettle=1")));

            using (TotalStockM f = new TotalStockM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                DataRow r = Grid(f).Select("MenuID=1001")[0];
                // 10 bought less 2 sold leaves 8. The place column shows the depot's name, 总仓库,
                // rather than its id 00.
                Assert.Equal("总仓库|10|-2|8", r["PlaceID"] + "|" + r["Caigou"] + "|" + r["shuliang"] + "|" + Convert.ToDecimal(r["Stock"]));
            }
            using (AlarmStockM f = new AlarmStockM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                // 8 is below the alarm level 9 set in GoodsS, and the dish is expected in this
                // grid.
                Assert.Equal(8m, Convert.ToDecimal(Grid(f).Select("MenuID=1001")[0]["Stock"]));
            }

            using (Guqing f = new Guqing())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                // With place 00 chosen, the list holds just this dish. Moving it across with
                // btnAdd and saving marks it sold out.
                Ui.Get<ComboBox>(f, "cmbPlace").SelectedValue = "00";
                ListBox list = Ui.Get<ListBox>(f, "list1");
                Assert.Single(list.Items);
                list.SelectedIndex = 0;
                Click(f, "btnAdd_Click");
                Assert.Equal(new[] { "菜品沽清处理成功！" }, Ui.Answering(() => Click(f, "btnSave_Click")));
            }
            using (AddConsumBT f = new AddConsumBT("M1"))
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Set(f, "txtID", "1001");
                Set(f, "txtNum", "1");
                // At M1, entering the dish's code and a count, then pressing Enter, brings up the
                // sold-out message instead of adding a line.
                Assert.Equal(new[] { "因此产品已沽清，暂停销售！" }, Ui.Answering(() => Ui.Call(f, "txtNum_KeyDown", null, new KeyEventArgs(Keys.Enter))));
            }
        }
    }
}
