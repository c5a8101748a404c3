using System;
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
    /// Where the stock of a dish entered through GoodsS lives. GoodsS stores every dish with PlaceID "00", the
    /// 总仓库 (main warehouse) that PurchaseS, ReturnsS, TotalStockM and AlarmStockM put before the TBPlace rows; its
    /// stock is TBMenuList.Stock, not a TBPlaceGoods row, and the keyboard front desk (Login sets PLACE_ID "00")
    /// sells it through AddConsumS and CheckOut, which take it from TBMenuList.Stock.
    /// </summary>
    public class PlaceGoodsTests
    {
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);
        static void Click(Form f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);
        static void Set(Form f, string control, string text) => Ui.Get<Control>(f, control).Text = text;

        /// <summary>TotalStockM on 总仓库: the dish's row (purchases, sales, stock now).</summary>
        static string MainStock(string menu)
        {
            using (TotalStockM f = new TotalStockM())
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Ui.Get<ComboBox>(f, "cmbPlace").SelectedValue = "00";
                Assert.Empty(Ui.Answering(() => Click(f, "btnFind_Click")));
                DataRow r = ((DataTable)Ui.Get<DataGridView>(f, "gvGoods").DataSource).Select("MenuID=" + menu)[0];
                return r["Caigou"] + "|" + r["shuliang"] + "|" + Convert.ToDecimal(r["Stock"]);
            }
        }

        /// <summary>Runs the action while a timer pays cash in the CheckOut window it opens.</summary>
        static void PayingCash(Action action)
        {
            bool paid = false;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f is CheckOut && f.Visible && !paid)
                    {
                        paid = true;
                        Click(f, "btnOK_Click");
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            Assert.True(paid);
        }

        [Fact]
        public void GoodsDishIsBoughtIntoAndSoldFromTheMainWarehouse()
        {
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            ParamInfo.PLACE_ID = "00";
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,@n,@n,3,1,3,0)", new SQLiteParameter("@n", "酒水"));

            using (GoodsS f = new GoodsS("3", ""))
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Set(f, "txtID", "1001");
                Set(f, "txtName0", "啤酒");
                Set(f, "txtSPrice", "8");
                Set(f, "txtCPrice", "2.5");
                Ui.Get<CheckBox>(f, "chkIsStock").Checked = true;
                Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            }
            Assert.Equal("00", Scalar("select PlaceID from TBMenuList where MenuID=1001"));

            using (PurchaseS f = new PurchaseS(""))
            {
                Assert.Empty(Ui.Answering(() => f.Show()));
                Assert.Equal("00", Ui.Get<ComboBox>(f, "cmbInDepot").SelectedValue);
                DataGridView goods = Ui.Get<DataGridView>(f, "gvGoods0");
                goods.CurrentCell = goods.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["MenuID"].Value.ToString() == "1001").Cells["MenuID"];
                Ui.Call(f, "gvGoods0_CellMouseClick", null, null);
                Set(f, "txtAmount", "10");
                Ui.Answering(() => Click(f, "btnAdd_Click"));
                Ui.Answering(() => Click(f, "btnSave_Click"));
            }
            Assert.Equal("10||10", MainStock("1001"));

            using (AddConsumS sale = new AddConsumS())
            {
                Ui.Answering(() => sale.Show());
                Set(sale, "txtID", "1001");
                Set(sale, "txtNum", "2");
                Ui.Answering(() => Ui.Call(sale, "txtNum_KeyDown", null, new KeyEventArgs(Keys.Enter)));
                PayingCash(() => Ui.Answering(() => Ui.Call(sale, "ProcessCmdKey", new Message(), Keys.Space)));
            }
            Assert.Equal("10|-2|8", MainStock("1001"));
        }
    }
}
