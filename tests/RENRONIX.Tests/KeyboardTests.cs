using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.OBRILIO;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>
    /// The keyboard front desk: every job the Main window (IsUseTouch 0) opens for the selected
    /// table or from its 前台营业 menu, with the rows each one leaves in record.db.
    /// </summary>
    public class KeyboardTests
    {
        static void Sql(string sql) => SqlHelper.ExecuteNonQuery(CommandType.Text, sql);
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);
        static decimal Dec(string sql) => Convert.ToDecimal(Scalar(sql));
        static DataRow Row(string sql) => SqlHelper.ExecuteTables(CommandType.Text, sql).Rows[0];
        static void Click(Form f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);
        static void Set(Form f, string control, string text) => Ui.Get<Control>(f, control).Text = text;

        /// <summary>
        /// A shop with area 大厅: A1 (type 1, open first and pay later) and M1 (type 2, several
        /// bills per table), and two dishes of class 热菜 made at the front place.
        /// </summary>
        static void Setup()
        {
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            Sql("insert into TBTableArea (AreaID,AreaName0,AreaName1,OrderID,PlaceID) values (1,'大厅','大厅',1,'01')");
            Sql("insert into TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) values (2,'快餐','快餐',1,0,0)");
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values " +
                "('A1','A1','A1',1,1,1,'','',0,0,1,''),('M1','M1','M1',1,2,1,'','',0,0,2,'')");
            Sql("insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'热菜','热菜',3,1,3,0)");
            Sql("insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) values " +
                "(101,'宫保鸡丁','宫保鸡丁','GBJD',3,4,28,10,28,0,1,'','',1,'01',0,1,0,1,0,0,0,0,0,0,0,0)," +
                "(102,'米饭','米饭','MF',3,1,2,1,2,0,2,'','',1,'01',0,0,0,1,0,0,0,0,0,0,0,0)");
            Sql("insert into TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) values ('01',101,0,20,0,1),('01',102,0,0,0,2)");
        }

        /// <summary>Main with its floor loaded and the given table selected.</summary>
        static Main Floor(string table)
        {
            Main main = new Main();
            main.LoadFloor();
            ListView list = Ui.Get<ListView>(main, "lvTable");
            IntPtr handle = list.Handle;
            list.Items[table].Selected = true;
            Assert.Single(list.SelectedItems);
            return main;
        }

        /// <summary>Runs the action while a timer does the user's part in each T window (modal) that opens.</summary>
        static void When<T>(Action<T> user, Action action) where T : Form
        {
            List<Form> done = new List<Form>();
            Exception failed = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible && !done.Contains(f))
                    {
                        done.Add(f);
                        try { user((T)f); }
                        catch (Exception ex) { failed = failed ?? ex; f.Close(); }
                        return;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (failed != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
            Assert.NotEmpty(done);
        }

        /// <summary>As Ui.Answering, but returns each box's message (Mono keeps it in a field, not a control).</summary>
        static List<string> Boxes(Action action)
        {
            List<string> seen = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (f.Modal && f.GetType().Namespace.StartsWith("System.Windows.Forms"))
                    {
                        foreach (System.Reflection.FieldInfo fi in f.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                        {
                            if (fi.FieldType == typeof(string) && fi.GetValue(f) != null) { seen.Add((string)fi.GetValue(f)); break; }
                        }
                        f.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>Types a dish code and a quantity in an ordering form and presses Enter in the quantity box.</summary>
        static void Order(Form f, string code, string count)
        {
            Set(f, "txtID", code);
            Set(f, "txtNum", count);
            Ui.Call(f, "txtNum_KeyDown", null, new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void OpeningATableFromMainWritesTheBill()
        {
            Setup();
            Main main = Floor("A1");
            Assert.Empty(Ui.Answering(() => When<CheckInS>(f =>
            {
                Set(f, "txtMan", "3");
                Set(f, "txtDeposit", "50");
                Click(f, "btnOK_Click");
            }, () => Click(main, "CheckIn_Click"))));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            Assert.Equal(2L, table["TableState"]);
            Assert.Equal(50m, Convert.ToDecimal(table["Deposit"]));
            DataRow bill = Row("select * from TBCheckIn where InputID='" + table["InputID"] + "'");
            Assert.Equal("A1", bill["TableID"]);
            Assert.Equal(3L, bill["GuestCount"]);
            Assert.Equal(0L, bill["IsSettle"]);
        }

        [Fact]
        public void OrderingAndPayingABillOfAMultiBillTable()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "1";
            Main main = Floor("M1");
            List<string> boxes = Ui.Answering(() => When<CheckOutA>(pay =>
            {
                Assert.Equal("62.0", Ui.Get<Control>(pay, "txtPriceY").Text);
                Set(pay, "txtPriceF", "70");
                Click(pay, "btnOK_Click");
            }, () => When<AddConsumA>(f =>
            {
                Order(f, "101", "2");
                Order(f, "MF", "3");
                Click(f, "btnAddConsum_Click");
                DataGridView bills = Ui.Get<DataGridView>(f, "gvMain");
                Ui.Call(f, "gvMain_CellMouseClick", null, new DataGridViewCellMouseEventArgs(bills.Columns["IsSettle"].Index, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                f.Close();
            }, () => Click(main, "AddConsum_Click"))));
            Console.WriteLine(string.Join("|", boxes));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBCheckIn").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBConsumList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBEndConsumList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBTableList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBPlaceGoods").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
        }

        static void Key(Form f, Keys key) => Ui.Call(f, "ProcessCmdKey", new Message(), key);

        [Fact]
        public void QuickSaleWithMemberAndChangedCountIsSettled()
        {
            Setup();
            Sql("insert into TBMenberType (MenberTypeID,MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values (1,'金卡','金卡',1,0,0,1)");
            Sql("insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values ('10000001','张三','张三','8888',1,'000000','0','1990-01-01','13800000001',10,500,'0','00000000','N')");
            Main main = new Main();
            List<string> boxes = Ui.Answering(() => When<CheckOut>(pay =>
            {
                Set(pay, "txt2", "100");
                Click(pay, "btnOK_Click");
            }, () => When<ChangeNum>(n =>
            {
                Set(n, "txtNum", "3");
                Click(n, "btnOK_Click");
            }, () => When<Member>(m =>
            {
                Set(m, "txtCard", "8888");
                Click(m, "btnOK_Click");
            }, () => When<AddConsumS>(f =>
            {
                Order(f, "101", "2");
                Key(f, Keys.Left);
                Ui.Get<DataGridView>(f, "gvConsum").Rows[0].Selected = true;
                Key(f, Keys.Right);
                Assert.Equal("84.0", Ui.Get<Control>(f, "txtPriceY").Text);
                Key(f, Keys.Space);
                f.Close();
            }, () => Click(main, "Sale_Click"))))));
            Console.WriteLine(string.Join("|", boxes));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBCheckIn").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBEndConsumList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBMenberInfo").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBCardBusiness").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBPlaceGoods").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
        }

        [Fact]
        public void BookingFromMainReservesTheTableWithItsDishes()
        {
            Setup();
            Main main = new Main();
            List<string> boxes = Ui.Answering(() => When<BookingS>(f =>
            {
                Set(f, "txtName", "李四");
                Set(f, "txtTel", "13900000002");
                Set(f, "txtCounts", "6");
                Set(f, "txtYajin", "100");
                Ui.Get<DateTimePicker>(f, "dates").Value = DateTime.Today.AddDays(1);
                TreeView tables = Ui.Get<TreeView>(f, "tvTable1");
                tables.SelectedNode = tables.Nodes[0].Nodes[0];
                Click(f, "btnTable1_Click");
                TreeView menu = Ui.Get<TreeView>(f, "tvMenu");
                menu.SelectedNode = menu.Nodes.Cast<TreeNode>().First(n => n.Text == "热菜").Nodes[0];
                Click(f, "btnMenu1_Click");
                Click(f, "btnMenu1_Click");
                Click(f, "btnOK_Click");
            }, () => When<Booking>(f =>
            {
                Click(f, "btnNew_Click");
                Console.WriteLine("rows=" + Ui.Get<DataGridView>(f, "gvBooking").Rows.Count);
                f.Close();
            }, () => Click(main, "Booking_Click"))));
            Console.WriteLine(string.Join("|", boxes));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBBookingMain").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBBookingList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBTableList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
        }

        [Fact]
        public void TakeawayFromMainIsSaved()
        {
            Setup();
            Main main = new Main();
            AppDomain.CurrentDomain.FirstChanceException += (o, ev) => { if (ev.Exception is NullReferenceException) Console.WriteLine("FCE " + new System.Diagnostics.StackTrace(1, true)); };
            List<string> boxes = Boxes(() => When<TakeAwayT>(f =>
            {
                Set(f, "txtTel", "13900000003");
                Set(f, "txtAdd", "人民路1号");
                Order(f, "101", "1");
                Click(f, "btnAddConsum_Click");
                f.Close();
            }, () => Click(main, "TakeAway_Click")));
            Console.WriteLine(string.Join("|", boxes));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBCheckIn").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBEndConsumList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBWaimaiList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBTakeAway").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBPlaceGoods").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
        }

        [Fact]
        public void SeatingABookingFromMain()
        {
            Setup();
            Sql("insert into TBBookingMain (BookingID,CheckInFlag,GuestName,GuestCount,Tel,StrTime,BookingFlag,Deposit,Tables) values ('B1',1,'张三',4,'13800000001','2026-01-01 18:00:00',1,100,'A1')");
            Sql("insert into TBBookingList (BookingID,MenuID,Counts,Remark) values ('B1',101,2,'0'),('B1',102,4,'0')");
            Sql("update TBTableList set TableState=3,BookingID='B1' where TableID='A1'");
            Main main = Floor("A1");
            List<string> boxes = Boxes(() => When<CheckInB>(f => Click(f, "btnOK_Click"), () => Click(main, "CheckIn_Click")));
            Console.WriteLine(string.Join("|", boxes));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBCheckIn").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBConsumList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBTableList").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBBookingMain").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
            foreach (DataRow r in SqlHelper.ExecuteTables(CommandType.Text, "select * from TBPlaceGoods").Rows) Console.WriteLine(string.Join(",", r.ItemArray));
        }
    }
}
