using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.OBRILIO;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>
    /// The touch front desk: every job MainT opens from its floor, toolbar and table menu, with
    /// the rows each one leaves in record.db.
    /// </summary>
    public class TouchTests
    {
        static void Sql(string sql) => SqlHelper.ExecuteNonQuery(CommandType.Text, sql);
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);
        static decimal Dec(string sql) => Convert.ToDecimal(Scalar(sql));
        static DataRow Row(string sql) => SqlHelper.ExecuteTables(CommandType.Text, sql).Rows[0];
        static void Click(object f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);
        static void Set(Form f, string control, string text) => Ui.Get<Control>(f, control).Text = text;

        /// <summary>
        /// A shop with area 大厅: A1, A2 (type 1, open first and pay later), M1 (type 2, several
        /// bills per table), and two dishes of class 热菜 made at the front place.
        /// </summary>
        static void Setup()
        {
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            Sql("insert into TBTableArea (AreaID,AreaName0,AreaName1,OrderID,PlaceID) values (1,'大厅','大厅',1,'01')");
            Sql("insert into TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) values (2,'快餐','快餐',1,0,0)");
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values " +
                "('A1','A1','A1',1,1,1,'','',0,0,1,''),('A2','A2','A2',1,1,1,'','',0,0,2,''),('M1','M1','M1',1,2,1,'','',0,0,3,'')");
            Sql("insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'热菜','热菜',3,1,3,0)");
            Sql("insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) values " +
                "(101,'宫保鸡丁','宫保鸡丁','GBJD',3,4,28,10,28,0,1,'','',1,'01',0,1,0,1,0,0,0,0,0,0,0,0)," +
                "(102,'米饭','米饭','MF',3,1,2,1,2,0,2,'','',1,'01',0,0,0,1,0,0,0,0,0,0,0,0)");
            Sql("insert into TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) values ('01',101,0,20,0,1),('01',102,0,0,0,2)");
        }

        /// <summary>MainT with its floor drawn, as after the login.</summary>
        static MainT Floor()
        {
            MainT main = new MainT();
            main.LoadFloor();
            return main;
        }

        /// <summary>
        /// Runs the action while a timer hands each new window of the program that becomes
        /// visible to the next user step, in order, and answers message boxes with OK.
        /// Returns the texts of the message boxes.
        /// </summary>
        static List<string> Steps(Action action, params Action<Form>[] users)
        {
            List<Form> done = new List<Form>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(users);
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && f.Modal && !done.Contains(f) && !f.GetType().Namespace.StartsWith("System.Windows.Forms"))
                    {
                        done.Add(f);
                        if (queue.Count > 0)
                        {
                            try { queue.Dequeue()(f); } catch (Exception ex) { Console.WriteLine("EXC " + ex); throw; }
                        }
                        else
                        {
                            f.Close();
                        }
                        return;
                    }
                }
            };
            timer.Start();
            try { return Ui.Answering(action); }
            finally { timer.Stop(); timer.Dispose(); Assert.Empty(queue); }
        }

        /// <summary>Left click on a table button of the floor.</summary>
        static void Touch(MainT main, string table)
        {
            Button cb = (Button)Ui.Get<FlowLayoutPanel>(main, "lpTable").Controls[table];
            Ui.Call(main, "tableButton_MouseUp", cb, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>Touches the dish rows of AddConsumST (one portion per touch) after picking class 热菜.</summary>
        static void Pick(Form f, params int[] rows)
        {
            ComboBox cls = Ui.Get<ComboBox>(f, "cmbClass");
            cls.SelectedIndex = cls.FindStringExact("热菜");
            DataGridView menu = Ui.Get<DataGridView>(f, "gvMenu");
            foreach (int r in rows)
            {
                Ui.Call(f, "gvMenu_CellClick", menu, new DataGridViewCellEventArgs(0, r));
            }
        }

        [Fact]
        public void Dbg()
        {
            Setup();
            var ti = new TouchInfo();
            string sql = "SELECT CAST('101' AS NUMERIC) MenuID,CAST('2' AS NUMERIC) Counts,CAST('0' AS NUMERIC) BuyType,'' Memos,B.MenuName0 MenuName,B.ClassID ClassID,B.PlaceID PlaceID,B.UnitID UnitID,B.IsCompo MenuType,B.SPrice SPrice,B.CPrice CPrice,B.Rate Rate,B.MPrice MPrice,B.IsStock IsStock,C.UnitName0 UnitName from TBMenuList B LEFT JOIN TBUnit C ON B.UnitID=C.UnitID WHERE B.MenuID=101";
            DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sql);
            Ui.Call(ti, "CheckIn", "A1", "1");
            string iid = Scalar("select InputID from TBTableList where TableID='A1'").ToString();
            try { Console.WriteLine("EXC res " + ti.AddConsum("A1↕101↓2↓0↓")); }
            catch (Exception e) { Console.WriteLine("EXC " + e); }
        }

        [Fact]
        public void OpeningAFreeTableOrdersOntoItsNewBill()
        {
            Setup();
            MainT main = Floor();
            var seen = (Steps(() => Touch(main, "A1"),
                f =>
                {
                    Assert.IsType<CheckInST>(f);
                    Set(f, "txtMan", "4");
                    Set(f, "txtDeposit", "100");
                    Click(f, "btnOK_Click");
                },
                f =>
                {
                    Assert.IsType<AddConsumST>(f);
                    Pick(f, 0, 0, 1);
                    Click(f, "btnOK_Click");
                }));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBTableList").Rows) Console.WriteLine("ROW " + string.Join("|", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBConsumList").Rows) Console.WriteLine("CONS " + string.Join("|", r.ItemArray));
            Console.WriteLine("EXC seen " + string.Join(";", seen));
            Assert.Empty(seen);
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            Assert.Equal(2L, table["TableState"]);
            Assert.Equal(100m, Convert.ToDecimal(table["Deposit"]));
            Assert.Equal(58m, Convert.ToDecimal(table["Amount"]));
            Assert.Equal(4L, Row("select GuestCount from TBCheckIn where InputID='" + table["InputID"] + "'")[0]);
            Assert.Equal(2m, Dec("select sum(Counts) from TBConsumList where MenuID=101 and InputID='" + table["InputID"] + "'"));
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }
    }
}
