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
            List<Exception> errors = new List<Exception>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(users);
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && f.Modal && !done.Contains(f) && !f.GetType().Namespace.StartsWith("System.Windows.Forms"))
                    {
                        done.Add(f);
                        Action<Form> user = queue.Count > 0 ? queue.Dequeue() : (g => g.Close());
                        // Run outside the tick, so a window the step opens gets its own turn.
                        f.BeginInvoke(new Action(() =>
                        {
                            try { user(f); }
                            catch (Exception ex) { errors.Add(ex); f.Close(); }
                        }));
                        return;
                    }
                }
            };
            timer.Start();
            List<string> seen;
            try { seen = Ui.Answering(action); }
            finally { timer.Stop(); timer.Dispose(); }
            if (errors.Count > 0) throw errors[0];
            Assert.Empty(queue);
            return seen;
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
        public void OpeningAFreeTableOrdersOntoItsNewBill()
        {
            Setup();
            MainT main = Floor();
            Assert.Empty(Steps(() => Touch(main, "A1"),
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
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            Assert.Equal(2L, table["TableState"]);
            Assert.Equal(100m, Convert.ToDecimal(table["Deposit"]));
            Assert.Equal(58m, Convert.ToDecimal(table["Amount"]));
            Assert.Equal(4L, Row("select GuestCount from TBCheckIn where InputID='" + table["InputID"] + "'")[0]);
            Assert.Equal(2m, Dec("select sum(Counts) from TBConsumList where MenuID=101 and InputID='" + table["InputID"] + "'"));
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }
    
        [Fact]
        public void BookingATableThenSeatingItOpensTheBookedBill()
        {
            Setup();
            MainT main = Floor();
            Assert.Equal(new[] { " 预订成功！ OK" }, Steps(() => Click(main, "btnBooking_Click"),
                f => Click(f, "btnNew_Click"),
                f =>
                {
                    Assert.IsType<BookingS>(f);
                    Set(f, "txtName", "王先生");
                    Set(f, "txtTel", "13800000000");
                    Set(f, "txtCounts", "6");
                    Set(f, "txtYajin", "200");
                    Ui.Get<DateTimePicker>(f, "dates").Value = DateTime.Now.AddDays(1);
                    TreeView tables = Ui.Get<TreeView>(f, "tvTable1");
                    tables.SelectedNode = tables.Nodes[0].Nodes[0];
                    Click(f, "btnTable1_Click");
                    TreeView menu = Ui.Get<TreeView>(f, "tvMenu");
                    menu.SelectedNode = menu.Nodes[1].Nodes[0];
                    Click(f, "btnMenu1_Click");
                    Click(f, "btnMenu1_Click");
                    Click(f, "btnOK_Click");
                },
                f => f.Close()).ToArray());
            DataRow booking = Row("select * from TBBookingMain");
            Assert.Equal("A1", booking["Tables"]);
            Assert.Equal(1L, booking["BookingFlag"]);
            Assert.Equal(3L, Scalar("select TableState from TBTableList where TableID='A1'"));

            Assert.Empty(Steps(() => Touch(main, "A1"),
                f =>
                {
                    Assert.IsType<CheckInBT>(f);
                    Click(f, "btnOK_Click");
                },
                f =>
                {
                    Assert.IsType<AddConsumST>(f);
                    Pick(f, 1);
                    Click(f, "btnOK_Click");
                }));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            Assert.Equal(2L, table["TableState"]);
            Assert.Equal(200m, Convert.ToDecimal(table["Deposit"]));
            Assert.Equal(58m, Convert.ToDecimal(table["Amount"]));
            Assert.Equal(6L, Scalar("select GuestCount from TBCheckIn where InputID='" + table["InputID"] + "'"));
            Assert.Equal(2L, Scalar("select BookingFlag from TBBookingMain"));
        }
    }
}
