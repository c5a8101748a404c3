/*
 * Drives the keyboard front-desk forms end to end against a rebuilt database. Each test runs Setup
 * to build a small shop, then opens a form directly or through Main's floor. It plays the user's
 * part inside the modal windows that open, then reads the rows the work left behind. When chains
 * the steps: the action opens a window modally, and a timer running meanwhile finds that window
 * and runs the user's part, which may open the next window under a nested When. The list
 * Ui.Answering returns is compared with the expected message texts, and ParamInfo switches are set
 * by the tests that depend on them.
 */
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
        /// <summary>
        /// Runs one statement on the test database through SqlHelper. Scalar, Dec and Row below
        /// read a single value or the first row back for the assertions.
        /// </summary>
        static void Sql(string sql) => SqlHelper.ExecuteNonQuery(CommandType.Text, sql);
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);
        static decimal Dec(string sql) => Convert.ToDecimal(Scalar(sql));
        /// <summary>
        /// Row takes Rows[0] without checking the count, so a query that finds nothing fails with
        /// an index error rather than returning null.
        /// </summary>
        static DataRow Row(string sql) => SqlHelper.ExecuteTables(CommandType.Text, sql).Rows[0];
        /// <summary>
        /// Click invokes the named handler with a null sender and empty args, as a press would. Set
        /// writes a control's Text, which raises its TextChanged handlers the way typing does.
        /// </summary>
        static void Click(Form f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);
        static void Set(Form f, string control, string text) => Ui.Get<Control>(f, control).Text = text;

        /// <summary>
        /// A shop with area 大厅: A1 (type 1, open first and pay later) and M1 (type 2, several
        /// bills per table), and two dishes of class 热菜 made at the front place.
        /// </summary>
        static void Setup()
        {
            // Every Setup call starts from Ui.NewDb, and the looping tests call Setup on each
            // pass, so each pass starts from the same shop. SetSystemConfig loads the settings
            // before any shop rows go in.
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            Sql("insert into TBTableArea (AreaID,AreaName0,AreaName1,OrderID,PlaceID) values (1,'大厅','大厅',1,'01')");
            // Table type 2 is the type M1 uses. A1 uses type 1, whose row is not inserted here,
            // though a later test updates it.
            Sql("insert into TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) values (2,'快餐','快餐',1,0,0)");
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values " +
                "('A1','A1','A1',1,1,1,'','',0,0,1,''),('M1','M1','M1',1,2,1,'','',0,0,2,'')");
            Sql("insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'热菜','热菜',3,1,3,0)");
            // Dish 101 costs 28 and keeps stock (IsStock 1). Dish 102, queried as MF, costs 2 and
            // does not. The asserted totals come from these prices: for example, two of 101 and
            // three of MF make 56 + 6 = 62.
            Sql("insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) values " +
                "(101,'宫保鸡丁','宫保鸡丁','GBJD',3,4,28,10,28,0,1,'','',1,'01',0,1,0,1,0,0,0,0,0,0,0,0)," +
                "(102,'米饭','米饭','MF',3,1,2,1,2,0,2,'','',1,'01',0,0,0,1,0,0,0,0,0,0,0,0)");
            // Only dish 101 has stock at place 01, 20 portions. Every stock assertion below counts
            // down from this 20.
            Sql("insert into TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) values ('01',101,0,20,0,1),('01',102,0,0,0,2)");
        }

        /// <summary>Main with its floor loaded and the given table selected, as the arrow keys leave it.</summary>
        static Main Floor(string table)
        {
            Main main = new Main();
            main.LoadFloor();
            ListView list = Ui.Get<ListView>(main, "lvTable");
            // The value is unused; reading Handle creates the list's native window, so the
            // selection set next is made on a created control.
            IntPtr handle = list.Handle;
            // Items is indexed by the item Name, which is the table ID, as the first test's
            // assertion on Name shows.
            list.Items[table].Selected = true;
            return main;
        }

        /// <summary>
        /// Runs the action while a timer does the user's part in each T window (modal) that opens;
        /// returns how many opened. A failed assertion in the user's part is thrown here.
        /// </summary>
        static int When<T>(Action<T> user, Action action) where T : Form
        {
            // Windows left open before (by other tests) are not the user's.
            List<Form> done = Application.OpenForms.Cast<Form>().ToList();
            // before counts every open form of any type, so done.Count - before at the end counts
            // only the T windows this call handled.
            int before = done.Count;
            Exception failed = null;
            // A WinForms Timer ticks on the UI thread, and only while messages are pumped, as a
            // modal ShowDialog inside the action does. If the action opens nothing modal, no tick
            // runs and the count is 0.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // With nested Whens, each level has its own timer and handles only its own T, so
                // one click can drive a chain of different windows.
                foreach (Form f in Application.OpenForms)
                {
                    // A window is added to done before the user's part runs, so later ticks skip
                    // it even if it is still open. Each window is handled once.
                    if (f.GetType() == typeof(T) && f.Visible && !done.Contains(f))
                    {
                        done.Add(f);
                        // Only the first exception is kept, so the earliest failure is the one
                        // reported when several windows fail.
                        try { user((T)f); }
                        catch (Exception ex) { failed = failed ?? ex; }
                        // A window the user's part leaves open (a refused step) is closed, so
                        // the test fails rather than waits.
                        if (f.Visible) f.Close();
                        // At most one window is handled per tick; a second T window waits for the
                        // next tick, 50 ms later.
                        return;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            // The timer is already stopped here, so no further tick runs. ExceptionDispatchInfo
            // rethrows the kept exception with its original stack trace instead of one starting at
            // this line.
            if (failed != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
            return done.Count - before;
        }


        /// <summary>Types a dish code and a quantity in an ordering form and presses Enter in the quantity box.</summary>
        static void Order(Form f, string code, string count)
        {
            // The code and the count are both filled in before the key event, since the Enter in
            // the quantity box is the step that takes the order line.
            Set(f, "txtID", code);
            Set(f, "txtNum", count);
            Ui.Call(f, "txtNum_KeyDown", null, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>
        /// Sends the key through the form's ProcessCmdKey, the path menu shortcuts and the forms'
        /// key bindings (F8, arrows, Space) take.
        /// </summary>
        static void Key(Form f, Keys key) => Ui.Call(f, "ProcessCmdKey", new Message(), key);

        /// <summary>Clicks a cell of a bill list (gvMain) as the mouse does.</summary>
        static void ClickBill(Form f, string column, int row)
        {
            DataGridView bills = Ui.Get<DataGridView>(f, "gvMain");
            // CurrentCell is set first so that the handler sees the clicked cell as current, not
            // whichever cell was current before.
            bills.CurrentCell = bills.Rows[row].Cells[column];
            // The event args carry the column index found by name, the row and a single left
            // click.
            Ui.Call(f, "gvMain_CellMouseClick", null, new DataGridViewCellMouseEventArgs(bills.Columns[column].Index, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        [Fact]
        public void TheFloorAfterTheKeyboardLoginListsTheTables()
        {
            Setup();
            TortaVo.Login login = new TortaVo.Login();
            // Login_Load runs first, as showing the form would, before the password is typed and
            // confirmed.
            Ui.Call(login, "Login_Load", null, EventArgs.Empty);
            Set(login, "txtPW", "0000");
            Click(login, "btnOK_Click");
            Assert.Equal(DialogResult.OK, login.DialogResult);
            // A DialogResult of OK and PLACE_ID set to 00 show that the login went through and set
            // the shop place.
            Assert.Equal("00", ParamInfo.PLACE_ID);
            Main main = new Main();
            main.LoadFloor();
            // The tables are listed in their OrderID order, so A1 comes before M1.
            Assert.Equal(new[] { "A1", "M1" }, Ui.Get<ListView>(main, "lvTable").Items.Cast<ListViewItem>().Select(i => i.Name));
        }

        [Fact]
        public void ANormalTableOrdersIntoItsOpenBillAndIsChargedOnce()
        {
            Setup();
            // A1 is table type 1: guests are seated, dishes ordered and the bill paid in one chain
            // started by activating the table.
            Main main = Floor("A1");
            List<string> slips = null;
            // The Whens nest inside out. Activating the table opens CheckInS, its OK leads to the
            // ordering form AddConsumST, and that form's checkout leads to CheckOutS. Each When
            // asserts its window opened exactly once, and Assert.Empty asserts no message
            // appeared.
            Assert.Empty(Ui.Answering(() => slips = Ui.Slips(() => Assert.Equal(1, When<CheckOutS>(pay =>
            {
                Assert.Equal("30.0", Ui.Get<Control>(pay, "txtPriceY").Text);
                Set(pay, "txtPriceF", "50");
                Click(pay, "btnOK_Click");
            }, () => Assert.Equal(1, When<AddConsumST>(order =>
            {
                ComboBox classes = Ui.Get<ComboBox>(order, "cmbClass");
                classes.SelectedIndex = classes.FindStringExact("热菜");
                // The cells in rows 0 and 1 of the 热菜 grid are clicked, one of each of the two
                // dishes, so the amount due is 28 + 2 = 30.
                Ui.Call(order, "gvMenu_CellClick", null, new DataGridViewCellEventArgs(0, 0));
                Ui.Call(order, "gvMenu_CellClick", null, new DataGridViewCellEventArgs(0, 1));
                Click(order, "btnCheckOut_Click");
            }, () => Assert.Equal(1, When<CheckInS>(f =>
            {
                Set(f, "txtMan", "2");
                Click(f, "btnOK_Click");
            }, () => Click(main, "lvTable_ItemActivate"))))))))));
            DataRow bill = Row("select * from TBCheckIn");
            // ReceivedCash is 30, the amount due, even though 50 was tendered; the change is not
            // stored.
            Assert.Equal("A1|1|30|30", string.Join("|", bill["TableID"], bill["IsSettle"], bill["ConsumPrice"], bill["ReceivedCash"]));
            // On settling, the lines move from TBConsumList to TBEndConsumList with their final
            // price ZPrice, leaving TBConsumList empty.
            Assert.Equal("101|1|28,102|1|2", string.Join(",", SqlHelper.ExecuteTables(CommandType.Text, "select MenuID,Counts,ZPrice from TBEndConsumList order by MenuID").Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray))));
            Assert.Equal(0L, Scalar("select count(*) from TBConsumList"));
            // The table is freed: state 1, with its InputID, amount and deposit cleared.
            Assert.Equal("1||0|0", string.Join("|", Row("select TableState,InputID,Amount,Deposit from TBTableList where TableID='A1'").ItemArray));
            // Exactly one slip starts with CheckOut58, and it prints the amount due.
            Assert.Contains("\n应付 金 额：30.0\n", Assert.Single(slips, s => s.StartsWith("CheckOut58")));
        }

        [Fact]
        public void OpeningAFreeTableFromMainWritesItsBill()
        {
            Setup();
            Main main = Floor("A1");
            // CheckIn_Click on a free table opens CheckInS, where 3 guests and a deposit of 50 are
            // entered.
            Assert.Empty(Ui.Answering(() => Assert.Equal(1, When<CheckInS>(f =>
            {
                Set(f, "txtMan", "3");
                Set(f, "txtDeposit", "50");
                Click(f, "btnOK_Click");
            }, () => Click(main, "CheckIn_Click")))));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            // TableState goes from 1 to 2. The table's InputID now names the new open bill, which
            // the next query uses to find it.
            Assert.Equal(2L, table["TableState"]);
            Assert.Equal(50m, Convert.ToDecimal(table["Deposit"]));
            DataRow bill = Row("select * from TBCheckIn where InputID='" + table["InputID"] + "'");
            Assert.Equal("A1|3|0", bill["TableID"] + "|" + bill["GuestCount"] + "|" + bill["IsSettle"]);

            // As in MainT, a table in use is not opened a second time over its bill.
            main = Floor("A1");
            // The user's part closes any CheckInS that might open, so a wrong opening fails the
            // count of 0 instead of leaving the test waiting.
            Assert.Equal(0, When<CheckInS>(f => f.Close(), () => Click(main, "CheckIn_Click")));
            Assert.Equal(1L, Scalar("select count(*) from TBCheckIn"));
        }

        [Fact]
        public void BanquetOpeningFromATableWithADishSinceDeletedFromTheMenuWritesNothing()
        {
            // Both opening forms, CheckInS and CheckInST, go through the same steps. Setup at the
            // top of each pass restores the database.
            foreach (Func<Form> open in new Func<Form>[] { () => new CheckInS("A1", "1"), () => new CheckInST("A1", "1") })
            {
                Setup();
                // M1 becomes an in-use table with an open bill, so A1 can be opened as a banquet
                // together with it.
                Sql("update TBTableList set TableState=2,InputID='202601010001' where TableID='M1'");
                // Dish 103 was ordered on M1, then deleted from the menu.
                Sql("insert into TBConsumList (InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,Counts,CountFlag,BuyFlag,BuyType,BuyTime,PlaceID,MenuType,UnitID,ClassID) values ('202601010001',1,103,10,5,10,0,1,1,1,0,'2026-01-01 12:00:00','01',0,1,3)");
                Form f = open();
                // Exactly one message is expected from the refused opening. The check below shows
                // nothing was written: no bill, M1's line still there, A1 still free.
                Assert.Single(Ui.Answering(() =>
                {
                    // The form is shown modelessly, so no When is needed, and the steps run
                    // straight through inside Ui.Answering.
                    f.Show();
                    Ui.Get<CheckBox>(f, "chkGroup").Checked = true;
                    Set(f, "txtGroup", "M1");
                    Click(f, "btnOK_Click");
                }));
                f.Close();
                Assert.Equal("0|1|1", Scalar("select count(*) from TBCheckIn") + "|" + Scalar("select count(*) from TBConsumList") + "|" + Scalar("select TableState from TBTableList where TableID='A1'"));
            }
        }

        [Fact]
        public void EveryFrontDeskMenuEntryOpensItsForm()
        {
            Setup();
            // The list of forms asserted at the end holds with ISDIRECTLY at 1.
            ParamInfo.ISDIRECTLY = "1";
            Main main = Floor("A1");
            List<Form> opened = new List<Form>();
            // One timer closes every modal window instead of using When, since each entry opens a
            // different form type. A window is recorded once however many ticks see it open.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (o, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Windows whose type lives in System.Windows.Forms are neither recorded nor
                    // closed, so only the application's own forms count.
                    if (f.Modal && f.Visible && !f.GetType().Namespace.StartsWith("System.Windows.Forms"))
                    {
                        if (!opened.Contains(f)) opened.Add(f);
                        f.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                Ui.Answering(() =>
                {
                    foreach (ToolStripItem item in Ui.Get<ToolStripMenuItem>(main, "mnuFront").DropDownItems)
                    {
                        if (item is ToolStripMenuItem && item.Text != "退出系统")
                        {
                            // Entries with a shortcut are sent as that key through ProcessCmdKey,
                            // which tests the shortcut itself; entries without one are clicked.
                            if (((ToolStripMenuItem)item).ShortcutKeys != Keys.None)
                            {
                                Key(main, ((ToolStripMenuItem)item).ShortcutKeys);
                            }
                            else
                            {
                                item.PerformClick();
                            }
                        }
                    }
                });
            }
            finally
            {
                // The timer is stopped in finally, so it does not go on closing windows after the
                // test ends.
                timer.Stop();
            }
            // The order follows the menu, since entries fire one at a time and each window is
            // closed before the next entry runs. CheckInS is listed twice because two entries open
            // it for the selected table.
            Assert.Equal(new[] { "CheckInS", "CheckInS", "CheckOutS", "CookNotice", "AddConsumS", "Booking", "TakeAwayT", "MergerTable", "Guqing", "ConsumListS" }, opened.Select(f => f.GetType().Name));
        }

        [Fact]
        public void SeatingABookedTableFromMainBringsItsDishesAndDeposit()
        {
            Setup();
            // Booking B1 holds 2 of dish 101 and 4 of MF, 56 + 8 = 64, with a deposit of 100.
            // State 3 marks A1 as booked under it.
            Sql("insert into TBBookingMain (BookingID,CheckInFlag,GuestName,GuestCount,Tel,StrTime,BookingFlag,Deposit,Tables) values ('B1',1,'张三',4,'13800000001','2026-01-01 18:00:00',1,100,'A1')");
            Sql("insert into TBBookingList (BookingID,MenuID,Counts,Remark) values ('B1',101,2,'0'),('B1',102,4,'0')");
            Sql("update TBTableList set TableState=3,BookingID='B1' where TableID='A1'");
            Main main = Floor("A1");
            // Seated, the table goes on to ordering into its bill, which is left here.
            Assert.Empty(Ui.Answering(() => Assert.Equal(1, When<AddConsumST>(order => order.Close(),
                () => Assert.Equal(1, When<CheckInB>(f => Click(f, "btnOK_Click"), () => Click(main, "lvTable_ItemActivate")))))));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            // After seating, the table is in use (2), its BookingID is cleared, its amount is the
            // booked 64, and the booking's 100 deposit is carried to it.
            Assert.Equal("2||64|100", table["TableState"] + "|" + table["BookingID"] + "|" + Convert.ToDecimal(table["Amount"]) + "|" + Convert.ToDecimal(table["Deposit"]));
            DataRow bill = Row("select * from TBCheckIn");
            Assert.Equal(table["InputID"], bill["InputID"]);
            // GroupID is the bill's own InputID for a single-table seating.
            Assert.Equal("张三|4|" + bill["InputID"], bill["GuestName"] + "|" + bill["GuestCount"] + "|" + bill["GroupID"]);
            Assert.Equal(64m, Dec("select sum(SPrice*Counts*CountFlag) from TBConsumList where InputID='" + bill["InputID"] + "'"));
            // BookingFlag goes from 1 to 2 once the booking is seated.
            Assert.Equal(2L, Scalar("select BookingFlag from TBBookingMain"));
            // Only dish 101 keeps stock: 20 - 2 = 18.
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void SeatingASetDishBookingOnTwoTablesTakesTheComponentsFromStockForEach()
        {
            Setup();
            Sql("insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) values " +
                "(201,'鸡丁套餐','鸡丁套餐','JDTC',3,1,50,20,50,0,3,'','',1,'01',1,0,0,1,0,0,0,0,0,0,0,0)");
            // Set dish 201 (IsCompo 1) is made of 2 of dish 101 and is booked once for both A1 and
            // M1.
            Sql("insert into TBMenuCompose (MenuID,SubMenuID,Nums) values (201,101,2)");
            Sql("insert into TBBookingMain (BookingID,CheckInFlag,GuestName,GuestCount,Tel,StrTime,BookingFlag,Deposit,Tables) values ('B1',1,'张三',8,'13800000001','2026-01-01 18:00:00',1,0,'A1,M1')");
            Sql("insert into TBBookingList (BookingID,MenuID,Counts,Remark) values ('B1',201,1,'0')");
            Sql("update TBTableList set TableState=3,BookingID='B1' where TableID in ('A1','M1')");
            // Seating is opened for A1 alone, yet both tables named in the booking are seated.
            CheckInB seat = new CheckInB("A1");
            Ui.Answering(() =>
            {
                seat.Show();
                Click(seat, "btnOK_Click");
            });
            Assert.Equal(2L, Scalar("select count(*) from TBTableList where TableState=2"));
            // Each table's set takes 2 of 宫保鸡丁: 20 - 2 - 2.
            Assert.Equal(16m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void SeatingABookingWithADishSinceDeletedFromTheMenuWritesNothing()
        {
            // Both seating forms, CheckInB and CheckInBT, go through the same steps, each pass
            // from a fresh Setup.
            foreach (Func<Form> open in new Func<Form>[] { () => new CheckInB("A1"), () => new CheckInBT("A1") })
            {
                Setup();
                Sql("insert into TBBookingMain (BookingID,CheckInFlag,GuestName,GuestCount,Tel,StrTime,BookingFlag,Deposit,Tables) values ('B1',1,'张三',4,'13800000001','2026-01-01 18:00:00',1,0,'A1')");
                // Dish 103 was booked, then deleted from the menu.
                Sql("insert into TBBookingList (BookingID,MenuID,Counts,Remark) values ('B1',101,2,'0'),('B1',103,1,'0')");
                Sql("update TBTableList set TableState=3,BookingID='B1' where TableID='A1'");
                Form seat = open();
                Assert.Single(Ui.Answering(() =>
                {
                    seat.Show();
                    Click(seat, "btnOK_Click");
                }));
                seat.Close();
                // Stock of 101 stays at 20 and no bill or line exists, so the valid 101 line
                // booked next to 103 is not taken either: the seating is all or nothing.
                Assert.Equal("0|0|20", Scalar("select count(*) from TBCheckIn") + "|" + Scalar("select count(*) from TBConsumList") + "|" + Dec("select Stock from TBPlaceGoods where MenuID=101"));
            }
        }

        [Fact]
        public void BookingFromMainReservesTheTableWithItsDishes()
        {
            Setup();
            Main main = new Main();
            // The only message is the success notice. Booking opens from Main, and its btnNew
            // opens BookingS.
            Assert.Equal(new[] { "预订成功！" }, Ui.Answering(() => When<Booking>(list =>
            {
                Assert.Equal(1, When<BookingS>(f =>
                {
                    Set(f, "txtName", "李四");
                    Set(f, "txtTel", "13900000002");
                    Set(f, "txtCounts", "6");
                    Set(f, "txtYajin", "100");
                    // The booking time is set one day after today instead of a fixed value.
                    Ui.Get<DateTimePicker>(f, "dates").Value = DateTime.Today.AddDays(1);
                    TreeView tables = Ui.Get<TreeView>(f, "tvTable1");
                    // The first table under the first area node is selected and added to the
                    // booking with btnTable1; the saved Tables field shows it is A1.
                    tables.SelectedNode = tables.Nodes[0].Nodes[0];
                    Click(f, "btnTable1_Click");
                    TreeView menu = Ui.Get<TreeView>(f, "tvMenu");
                    menu.SelectedNode = menu.Nodes.Cast<TreeNode>().First(n => n.Text == "热菜").Nodes[0];
                    // The selected dish is added twice, which makes one line with count 2, as the
                    // TBBookingList row shows.
                    Click(f, "btnMenu1_Click");
                    Click(f, "btnMenu1_Click");
                    Click(f, "btnOK_Click");
                }, () => Click(list, "btnNew_Click")));
                // The Booking list shows the new booking in its grid before the user's part closes
                // the list.
                Assert.Equal(1, Ui.Get<DataGridView>(list, "gvBooking").Rows.Count);
                list.Close();
            }, () => Click(main, "Booking_Click"))));
            DataRow booking = Row("select * from TBBookingMain");
            Assert.Equal("李四|13900000002|6|100|A1|1", string.Join("|", booking["GuestName"], booking["Tel"], booking["GuestCount"], Convert.ToDecimal(booking["Deposit"]), booking["Tables"], booking["BookingFlag"]));
            Assert.Equal("101|2", string.Join("|", Row("select MenuID,Counts from TBBookingList where BookingID='" + booking["BookingID"] + "'").ItemArray));
            // The table is reserved: TableState 3 and BookingID set to the new booking.
            Assert.Equal("3|" + booking["BookingID"], string.Join("|", Row("select TableState,BookingID from TBTableList where TableID='A1'").ItemArray));
        }

        [Fact]
        public void QuickSaleWithAMemberAndAChangedCount()
        {
            Setup();
            // Discount 2 halves class 3 (热菜). Member type 1 gives points (IsPoint 1), uses
            // discount 2 as its IsDiscount, and allows a stored balance. The card holds 10 points
            // and a balance of 30.
            Sql("insert into TBDiscountType (DiscountID,DiscountName0,DiscountName1,DiscountValue,DiscountFlag,OrderID,IsDefault,UseYn) values (2,'会员价','会员价',0.5,0,1,0,0)");
            Sql("insert into TBDiscountRange (DiscountID,ClassID,DiscountValue) values (2,3,0.5)");
            Sql("insert into TBMenberType (MenberTypeID,MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values (1,'金卡','金卡',1,0,2,1)");
            Sql("insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values ('10000001','张三','张三','8888',1,'000000','0','1990-01-01','13800000001',10,30,'0','00000000','N')");
            // This sale counts dish 101 against TBMenuList.Stock, not TBPlaceGoods, as the 17 at
            // the end shows.
            Sql("update TBMenuList set Stock=20 where MenuID=101");
            Main main = new Main();
            List<string> boxes = Ui.Answering(() => When<AddConsumS>(f =>
            {
                // Delete while the search list shows and the order is still empty removes nothing.
                Set(f, "txtID", "101");
                Ui.Call(f, "txtID_KeyDown", null, new KeyEventArgs(Keys.Delete));
                Order(f, "101", "2");
                // Left opens the member window. After card 8888 is taken, the 56 of two dishes is
                // due at half, 28.
                Assert.Equal(1, When<Member>(m =>
                {
                    Set(m, "txtCard", "8888");
                    Click(m, "btnOK_Click");
                }, () => Key(f, Keys.Left)));
                Assert.Equal("56.0|28.0", Ui.Get<Control>(f, "txtPrice").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                Ui.Get<DataGridView>(f, "gvConsum").Rows[0].Selected = true;
                // Right opens ChangeNum for the selected line: 3 portions make 84, of which 42 is
                // due.
                Assert.Equal(1, When<ChangeNum>(n =>
                {
                    Set(n, "txtNum", "3");
                    Click(n, "btnOK_Click");
                }, () => Key(f, Keys.Right)));
                // The member rate holds after the count changes and for a dish added after the card.
                Assert.Equal("84.0|42.0", Ui.Get<Control>(f, "txtPrice").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                Order(f, "MF", "2");
                // Two of MF add 4, halved to 2: the total is 88 and 44 is due.
                Assert.Equal("88.0|44.0", Ui.Get<Control>(f, "txtPrice").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                // Space opens CheckOut, where a card payment is tried first and then cash.
                Assert.Equal(1, When<CheckOut>(pay =>
                {
                    // The card's 30 does not cover 44: refused, with no points given.
                    Ui.Get<RadioButton>(pay, "rdo2").Checked = true;
                    // rdo2 pays from the card's balance, which is refused for being 14 short.
                    Click(pay, "btnOK_Click");
                    Ui.Get<RadioButton>(pay, "rdo1").Checked = true;
                    // rdo1 takes cash, with 100 tendered against 44.
                    Set(pay, "txt2", "100");
                    Click(pay, "btnOK_Click");
                }, () => Key(f, Keys.Space)));
                f.Close();
            }, () => Click(main, "Sale_Click")));
            // The messages come in this order: the refusal of the card payment, then the second
            // notice the sale is expected to show.
            Assert.Equal(new[] { "会员储值卡余额不足！", "因当前计算机的网络不通，只能进行本地消费！" }, boxes);
            DataRow bill = Row("select * from TBCheckIn");
            // TableID 0000 marks a sale without a table. ConsumPrice keeps the full 88, while
            // SumShould and ReceivedCash hold the discounted 44.
            Assert.Equal("0000|1|88|44|44", string.Join("|", bill["TableID"], bill["IsSettle"], bill["ConsumPrice"], bill["SumShould"], bill["ReceivedCash"]));
            // Dish 101's final price is 28 × 0.5 = 14 for each of its 3 portions.
            Assert.Equal("101|3|14", string.Join("|", Row("select MenuID,Counts,ZPrice from TBEndConsumList where MenuID=101").ItemArray));
            // The stock of 101 is reduced by the changed count, 20 - 3 = 17, not by the first 2.
            Assert.Equal(17m, Dec("select Stock from TBMenuList where MenuID=101"));
            // Points: the amount paid times the member type's rate 1.
            Assert.Equal(54m, Dec("select Point from TBMenberInfo"));
            // A card business row with Flag 5 records the 44 on which the points were given.
            Assert.Equal("5|44", string.Join("|", Row("select Flag,AmountPoint from TBCardBusiness").ItemArray));
        }

        [Fact]
        public void OrderingAtAMultiBillTableAndPayingTheBill()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "1";
            Main main = Floor("M1");
            // M1 is table type 2 and ISDIRECTLY is 1, so activating it opens AddConsumA, where a
            // bill is saved first and paid afterwards from its row.
            Ui.Answering(() => Assert.Equal(1, When<AddConsumA>(f =>
            {
                // A count that is not a number is refused with a message and adds nothing.
                Order(f, "101", "二");
                Order(f, "101", "2");
                Order(f, "MF", "3");
                // btnAddConsum saves the lines as a bill of the table. The bill then appears as
                // row 0 of gvMain.
                Click(f, "btnAddConsum_Click");
                // Clicking that row's IsSettle cell opens CheckOutA: 56 + 6 = 62 is due, and 70
                // tendered gives 8 change.
                Assert.Equal(1, When<CheckOutA>(pay =>
                {
                    Assert.Equal("62.0", Ui.Get<Control>(pay, "txtPriceY").Text);
                    Set(pay, "txtPriceF", "70");
                    Assert.Equal("8.0", Ui.Get<Control>(pay, "txtPriceL").Text);
                    Click(pay, "btnOK_Click");
                }, () => ClickBill(f, "IsSettle", 0)));
                f.Close();
            }, () => Click(main, "lvTable_ItemActivate"))));
            DataRow bill = Row("select * from TBCheckIn");
            // IsSettle 2 with SettleType 5 marks a paid bill on a several-bills table. Unlike A1's
            // bill, its lines stay in TBConsumList.
            Assert.Equal("M1|2|5|62|62", string.Join("|", bill["TableID"], bill["IsSettle"], bill["SettleType"], bill["ConsumPrice"], bill["ReceivedCash"]));
            Assert.Equal(62m, Dec("select sum(SPrice*Counts*CountFlag) from TBConsumList where InputID='" + bill["InputID"] + "'"));
            // The table keeps its running amount; its deposit is spent by what was received.
            Assert.Equal("2|62|-62", string.Join("|", Row("select TableState,Amount,Deposit from TBTableList where TableID='M1'").ItemArray));
            // Only the two portions of 101 leave stock: 20 - 2 = 18.
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void OrderingBeforeTheFirstShiftOfTheDayIsSavedToTheLastShift()
        {
            // Both shifts start just before midnight, so the time now comes before either start today.
            foreach (string directly in new[] { "1", "0" })
            {
                Setup();
                // Shift 1 runs from 23:58 to 23:59, and shift 2 from 23:59 round to 23:58. Before
                // 23:58 neither start has come yet today, and the bill goes to shift 2, the last.
                Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
                ParamInfo.ISDIRECTLY = directly;
                // AddConsumA is run under both ISDIRECTLY values, and each pass expects the same
                // shift.
                AddConsumA order = new AddConsumA("M1");
                Assert.Empty(Ui.Answering(() =>
                {
                    order.Show();
                    Order(order, "101", "2");
                    Click(order, "btnAddConsum_Click");
                }));
                order.Close();
                // StrOrderID is the shift the bill was opened in.
                Assert.Equal("2|56", string.Join("|", Row("select StrOrderID,ConsumPrice from TBCheckIn").ItemArray));
            }
            Setup();
            Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
            // AddConsumB, the pay-first form, is checked once after the loop, and its bill carries
            // shift 2 as both start and end.
            AddConsumB payFirst = new AddConsumB("M1");
            Assert.Empty(Ui.Answering(() =>
            {
                payFirst.Show();
                Order(payFirst, "101", "2");
                Click(payFirst, "btnAddConsum_Click");
            }));
            payFirst.Close();
            Assert.Equal("2|2|56", string.Join("|", Row("select StrOrderID,EndOrderID,ConsumPrice from TBCheckIn").ItemArray));
        }

        [Fact]
        public void ReturningASetMealChosenByRightClickGivesBackItsComponentsStock()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "1";
            // Set meal 201 (class 2) is one 宫保鸡丁 and two 米饭.
            Sql("insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) values " +
                "(201,'双人套餐','双人套餐','TC',2,1,40,20,40,0,3,'','',1,'01',1,0,0,1,0,0,0,0,0,0,0,0)");
            // The set holds 1 of dish 101 and 2 of MF, and gets a TBPlaceGoods row with stock 0.
            Sql("insert into TBMenuCompose (MenuID,SubMenuID,Nums) values (201,101,1),(201,102,2)");
            Sql("insert into TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) values ('01',201,0,0,0,3)");
            AddConsumA order = new AddConsumA("M1");
            Ui.Answering(() =>
            {
                order.Show();
                Order(order, "201", "1");
                Order(order, "MF", "1");
                Click(order, "btnAddConsum_Click");
            });
            // Ordering the set takes its 101 component from stock: 20 - 1 = 19.
            Assert.Equal(19m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
            // Clicking the saved bill's InputID cell loads its lines into gvConsum: the set in row
            // 0 and the rice in row 1.
            ClickBill(order, "InputID", 0);
            // The set meal is right-clicked while the rice stays the current row.
            DataGridView dishes = Ui.Get<DataGridView>(order, "gvConsum");
            dishes.CurrentCell = dishes.Rows[1].Cells["MenuName"];
            // The selected row and the current cell differ, so the return is shown to act on the
            // selected set rather than the current rice.
            dishes.Rows[0].Selected = true;
            Ui.Answering(() => Assert.Equal(1, When<AddMemoS>(memo =>
            {
                Ui.Get<NumericUpDown>(memo, "upBack").Value = 1;
                Click(memo, "btnMemo_Click");
            }, () => Ui.Call(order, "cMenu_ItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("顾客退菜") { Tag = "1" })))));
            order.Close();
            // The set meal is returned and the rice kept; the set's 宫保鸡丁 is back in stock.
            Assert.Equal(2m, Dec("select sum(SPrice*Counts*CountFlag) from TBConsumList"));
            // The set's component comes back to stock: 19 + 1 = 20.
            Assert.Equal(20m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void PayingABillBeforeTheFirstShiftStartsCountsItInTheLastShift()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "1";
            AddConsumA order = new AddConsumA("M1");
            Ui.Answering(() =>
            {
                order.Show();
                Order(order, "101", "2");
                Click(order, "btnAddConsum_Click");
                // Shifts from 23:58 and 23:59: the checkout comes before today's first start.
                Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
                Assert.Equal(1, When<CheckOutA>(pay =>
                {
                    Set(pay, "txtPriceF", "56");
                    Click(pay, "btnOK_Click");
                }, () => ClickBill(order, "IsSettle", 0)));
            });
            order.Close();
            // The bill is paid (IsSettle 2) with the full 56 received, and EndOrderID is 2, the
            // last shift.
            Assert.Equal("2|56|2", string.Join("|", Row("select IsSettle,ReceivedCash,EndOrderID from TBCheckIn").ItemArray));
        }

        [Fact]
        public void ASchemeWithAMemberCardIsTakenOnceAndAPointsOnlyCardPays()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "1";
            ParamInfo.ISPOINT = "1";
            // Scheme 1 takes 20% off class 3, and scheme 2, the member price, halves it.
            Sql("insert into TBDiscountType (DiscountID,DiscountName0,DiscountName1,DiscountValue,DiscountFlag,OrderID,IsDefault,UseYn) values (1,'八折','八折',0.8,0,1,0,0),(2,'会员价','会员价',0.5,0,2,0,0)");
            Sql("insert into TBDiscountRange (DiscountID,ClassID,DiscountValue) values (1,3,0.8),(2,3,0.5)");
            // Type 1 (card 8888) gives no points but takes scheme 2 as its own discount. Type 2
            // (card 9999) only gives points and has no discount.
            Sql("insert into TBMenberType (MenberTypeID,MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values (1,'金卡','金卡',0,0,2,0),(2,'积分卡','积分卡',1,0,0,0)");
            Sql("insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values ('10000001','张三','张三','8888',1,'000000','0','1990-01-01','13800000001',0,0,'0','00000000','N')," +
                "('10000002','李四','李四','9999',2,'000000','0','1990-01-01','13800000002',0,0,'0','00000000','N')");
            AddConsumA order = new AddConsumA("M1");
            Ui.Answering(() =>
            {
                order.Show();
                Order(order, "101", "2");
                Click(order, "btnAddConsum_Click");
                Assert.Equal(1, When<CheckOutA>(pay =>
                {
                    // Scheme 1, 八折, is chosen by its value, and card 8888 is then looked up with
                    // btnFind.
                    Ui.Get<ComboBox>(pay, "cmbDisCount").SelectedValue = 1L;
                    Set(pay, "txtDisCount", "8888");
                    Click(pay, "btnFind_Click");
                    // 八折 on 56; the card's own rate is not added on top.
                    Assert.Equal("11.2|44.8", Ui.Get<Control>(pay, "txtSale").Text + "|" + Ui.Get<Control>(pay, "txtPriceY").Text);
                    Set(pay, "txtPriceF", "44.8");
                    Click(pay, "btnOK_Click");
                }, () => ClickBill(order, "IsSettle", 0)));
                // A points-only card (no discount of its own) with the scheme: the bill is paid.
                Order(order, "101", "1");
                Click(order, "btnAddConsum_Click");
                // The second bill is one 101, 28: scheme 1 with the points card takes 5.6 off,
                // leaving 22.4 due.
                Assert.Equal(1, When<CheckOutA>(pay =>
                {
                    Ui.Get<ComboBox>(pay, "cmbDisCount").SelectedValue = 1L;
                    Set(pay, "txtDisCount", "9999");
                    Click(pay, "btnFind_Click");
                    Set(pay, "txtPriceF", "22.4");
                    Click(pay, "btnOK_Click");
                }, () => ClickBill(order, "IsSettle", 0)));
            });
            order.Close();
            DataRow bill = Row("select * from TBCheckIn where ConsumPrice=56");
            // The first bill keeps scheme 1 as DisCountType and card 8888 as DisCountCard, with
            // 11.2 off and 44.8 received.
            Assert.Equal("2|11.2|1|8888|44.8", string.Join("|", bill["IsSettle"], Convert.ToDecimal(bill["CardDisCount"]), bill["DisCountType"], bill["DisCountCard"], Convert.ToDecimal(bill["ReceivedCash"])));
            bill = Row("select * from TBCheckIn where ConsumPrice=28");
            // On the points-card bill, DisCountCard stays empty and PointCard holds member number
            // 10000002, not the card number.
            Assert.Equal("2|5.6||10000002|22.4", string.Join("|", bill["IsSettle"], Convert.ToDecimal(bill["CardDisCount"]), bill["DisCountCard"], bill["PointCard"], Convert.ToDecimal(bill["ReceivedCash"])));
        }

        [Fact]
        public void OrderingPayFirstAndPayingAtOnce()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "0";
            Main main = Floor("M1");
            // With ISDIRECTLY at 0, AddConsum_Click on M1 opens AddConsumB, where the order is
            // paid before it is saved.
            Ui.Answering(() => Assert.Equal(1, When<AddConsumB>(f =>
            {
                // A count that is not a number is refused with a message and adds nothing.
                Order(f, "101", "二");
                Order(f, "101", "2");
                Order(f, "MF", "3");
                Assert.Equal(1, When<CheckOutB>(pay =>
                {
                    Assert.Equal("62.0", Ui.Get<Control>(pay, "txtPriceY").Text);
                    Set(pay, "txtPriceF", "70");
                    Assert.Equal("8.0", Ui.Get<Control>(pay, "txtPriceL").Text);
                    Click(pay, "btnOK_Click");
                }, () => Click(f, "btnCardAdd_Click")));
                // After payment, the bill's row in gvMain reads 已结账.
                Assert.Equal("已结账", Ui.Get<DataGridView>(f, "gvMain").Rows[0].Cells["IsSettle"].Value);
                f.Close();
            }, () => Click(main, "AddConsum_Click"))));
            DataRow bill = Row("select * from TBCheckIn");
            // The rows match the AddConsumA test: the same 62 bill paid, its lines kept in
            // TBConsumList, the table still in use, and stock 18.
            Assert.Equal("M1|2|5|62|62", string.Join("|", bill["TableID"], bill["IsSettle"], bill["SettleType"], bill["ConsumPrice"], bill["ReceivedCash"]));
            Assert.Equal(62m, Dec("select sum(SPrice*Counts*CountFlag) from TBConsumList where InputID='" + bill["InputID"] + "'"));
            Assert.Equal("2|62|-62", string.Join("|", Row("select TableState,Amount,Deposit from TBTableList where TableID='M1'").ItemArray));
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void SettlingASeveralBillsTableFromMainChargesNoPaidBillAgainAndClearingFreesIt()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "0";
            AddConsumB order = new AddConsumB("M1");
            Ui.Answering(() =>
            {
                order.Show();
                Order(order, "101", "2");
                // This When's count is not asserted; the later checks rely only on the 56 being
                // paid.
                When<CheckOutB>(pay =>
                {
                    Set(pay, "txtPriceF", "56");
                    Click(pay, "btnOK_Click");
                }, () => Click(order, "btnCardAdd_Click"));
            });
            order.Close();
            Main main = Floor("M1");
            // 顾客结账 opens the table's bills, where the paid one stands settled, not CheckOutS.
            Ui.Answering(() => Assert.Equal(0, When<CheckOutS>(pay => { }, () => Assert.Equal(1, When<AddConsumB>(f =>
            {
                Assert.Equal("已结账", Ui.Get<DataGridView>(f, "gvMain").Rows[0].Cells["IsSettle"].Value);
                f.Close();
            }, () => Key(main, Keys.F8))))));
            // Still one bill, with 56 received, so nothing was charged twice.
            Assert.Equal("M1|2|56|56", string.Join("|", Row("select TableID,IsSettle,ConsumPrice,ReceivedCash from TBCheckIn").ItemArray));
            Assert.Equal(1L, Scalar("select count(*) from TBCheckIn"));
            // The redrawn floor keeps M1 chosen; 餐台清台 closes its paid bill and frees it.
            ToolStripItem clear = Ui.Get<ToolStripMenuItem>(main, "mnuFront").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "餐台清台");
            Assert.Empty(Ui.Answering(() => clear.PerformClick()));
            // M1 is free again, with its InputID, amount and deposit cleared.
            Assert.Equal("1||0|0", string.Join("|", Row("select TableState,InputID,Amount,Deposit from TBTableList where TableID='M1'").ItemArray));
            // Clearing sets IsSettle from 2 to 1 and moves the bill's one line from TBConsumList
            // to TBEndConsumList.
            Assert.Equal("1|0|1", Scalar("select IsSettle from TBCheckIn") + "|" + Scalar("select count(*) from TBConsumList") + "|" + Scalar("select count(*) from TBEndConsumList"));
            // After the floor is redrawn, M1 is still the selected table.
            Assert.Equal("M1", Ui.Get<ListView>(main, "lvTable").SelectedItems[0].Name);
        }

        [Fact]
        public void SettlingATableFromMain()
        {
            Setup();
            // A1 is seated with 64 of dishes and a deposit of 20.
            SeatBooking(20);
            Main main = Floor("A1");
            Assert.Empty(Ui.Answering(() => Assert.Equal(1, When<CheckOutS>(pay =>
            {
                // Due is 64 - 20 = 44, and 50 is tendered.
                Assert.Equal("44.0", Ui.Get<Control>(pay, "txtPriceY").Text);
                Set(pay, "txtPriceF", "50");
                Click(pay, "btnOK_Click");
            }, () => Click(main, "CheckOut_Click")))));
            DataRow bill = Row("select * from TBCheckIn");
            // ReceivedCash is 64, the 44 paid plus the 20 deposit, not the 50 tendered.
            Assert.Equal("A1|1|64|64", string.Join("|", bill["TableID"], bill["IsSettle"], bill["ConsumPrice"], bill["ReceivedCash"]));
            Assert.Equal(0L, Scalar("select count(*) from TBConsumList"));
            // The settled lines keep their value at the final price ZPrice: 2 × 28 + 4 × 2 = 64.
            Assert.Equal(64m, Dec("select sum(ZPrice*Counts*CountFlag) from TBEndConsumList where InputID='" + bill["InputID"] + "'"));
            Assert.Equal("1||0|0", string.Join("|", Row("select TableState,InputID,Amount,Deposit from TBTableList where TableID='A1'").ItemArray));
        }

        [Fact]
        public void SettlingBeforeTheFirstShiftOfTheDayBooksTheLastShift()
        {
            Setup();
            SeatBooking(20);
            // Shifts from 23:58 and 23:59: earlier in the day still belongs to the last one.
            Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
            // At 23:58 shift 1 has begun. At any other minute the bill goes to shift 2, because
            // shift 2 either began at 23:59 or neither shift has started yet today.
            string shift = DateTime.Now.ToString("HHmm") == "2358" ? "1" : "2";
            CheckOutS pay = new CheckOutS("A1");
            // The checkout form is shown modelessly and its OK is clicked directly, without When.
            Ui.Answering(() => pay.Show());
            Set(pay, "txtPriceF", "50");
            Assert.Empty(Ui.Answering(() => Click(pay, "btnOK_Click")));
            Assert.Equal("1|" + shift, string.Join("|", Row("select IsSettle,EndOrderID from TBCheckIn").ItemArray));
        }

        [Fact]
        public void TakeawayFromMainIsSavedAndSettled()
        {
            Setup();
            Main main = new Main();
            Ui.Answering(() => Assert.Equal(1, When<TakeAwayT>(f =>
            {
                Set(f, "txtTel", "13900000003");
                Set(f, "txtAdd", "人民路1号");
                Set(f, "txtMemo", "ring bell");
                Order(f, "101", "1");
                Set(f, "txtPriceS", "6");
                Click(f, "btnAddConsum_Click");
            }, () => Click(main, "TakeAway_Click"))));
            DataRow bill = Row("select * from TBCheckIn");
            Assert.Equal("2|0000|1|34|28|34", string.Join("|", bill["CheckInFlag"], bill["TableID"], bill["IsSettle"], bill["ConsumPrice"], bill["SumShould"], bill["ReceivedCash"]));
            // 查询帐单 reprints it as the order printed it: the dishes, the amount due with the fee, the phone alone.
            List<string> slips = null;
            Assert.Equal(1, When<ConsumListS>(f =>
            {
                DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
                bills.CurrentCell = bills.Rows[0].Cells["InputID"];
                slips = Ui.Slips(() => Click(f, "btnPrint_Click"));
            }, () => Click(main, "Query_Click")));
            Assert.Contains("TableID: 餐台号：13900000003\nPriceA: 消费总额：28.0\nInType: 应付金额：34.0\n", slips.Single());
            Assert.Equal("101|1", string.Join("|", Row("select MenuID,Counts from TBEndConsumList").ItemArray));
            Assert.Equal(bill["InputID"] + "|13900000003|人民路1号", string.Join("|", Row("select InputID,Tel,Adds from TBWaimaiList").ItemArray));
            Assert.Equal("34|1", string.Join("|", Row("select Price,Counts from TBTakeAway where Tel='13900000003'").ItemArray));
            Assert.Equal(19m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        /// <summary>Seats booking B1 on A1 through CheckInB: 宫保鸡丁 2 x 28 and 米饭 4 x 2 (64), with the given deposit.</summary>
        static void SeatBooking(decimal deposit)
        {
            Sql("insert into TBBookingMain (BookingID,CheckInFlag,GuestName,GuestCount,Tel,StrTime,BookingFlag,Deposit,Tables) values ('B1',1,'张三',4,'13800000001','2026-01-01 18:00:00',1," + deposit + ",'A1')");
            Sql("insert into TBBookingList (BookingID,MenuID,Counts,Remark) values ('B1',101,2,'0'),('B1',102,4,'0')");
            Sql("update TBTableList set TableState=3,BookingID='B1' where TableID='A1'");
            // The booking is seated through CheckInB shown modelessly, so the open bill with 64 of
            // lines and the deposit exist before the test's checkout starts.
            CheckInB seat = new CheckInB("A1");
            Ui.Answering(() =>
            {
                seat.Show();
                Click(seat, "btnOK_Click");
            });
        }

        [Fact]
        public void StandardCheckoutChargesMinimumAndServiceLessDepositRoundedAsSet()
        {
            Setup();
            SeatBooking(20);
            // Service 5% on 64 is 3.2: 64 + 3.2 - 20 = 47.2, rounded up to 48.0.
            Sql("update TBTableType set BaseConsume=0,Service=0.05 where TypeID=1");
            // ISROUNDING 1 rounds the amount due up, turning 47.2 into 48.0. Setting 2, below,
            // drops the fraction and gives 47.0.
            ParamInfo.ISROUNDING = "1";
            CheckOutS pay = new CheckOutS("A1");
            Ui.Answering(() => pay.Show());
            // txtService shows the service charge, 64 × 0.05 = 3.2.
            Assert.Equal("3.2|48.0", Ui.Get<Control>(pay, "txtService").Text + "|" + Ui.Get<Control>(pay, "txtPriceY").Text);
            pay.Close();
            ParamInfo.ISROUNDING = "2";
            pay = new CheckOutS("A1");
            Ui.Answering(() => pay.Show());
            Assert.Equal("47.0", Ui.Get<Control>(pay, "txtPriceY").Text);
            pay.Close();

            // Under the minimum of 100 the minimum is charged and the service is taken on it:
            // 100 + 10 - 20 = 90.
            ParamInfo.ISROUNDING = "0";
            Sql("update TBTableType set BaseConsume=100,Service=0.1 where TypeID=1");
            pay = new CheckOutS("A1");
            Ui.Answering(() => pay.Show());
            // The form shows the minimum, the service on it, the deposit and the 90 due.
            Assert.Equal("100.0|10.0|20.0|90.0", string.Join("|", new[] { "txtMin", "txtService", "txtDeposit", "txtPriceY" }.Select(c => Ui.Get<Control>(pay, c).Text)));
            Set(pay, "txtPriceF", "80");
            // 80 is below the 90 due, so the payment is refused and the bill stays open.
            Assert.Equal(new[] { "付款金额不足，不能结帐！" }, Ui.Answering(() => Click(pay, "btnOK_Click")));
            Assert.Equal(0L, Scalar("select IsSettle from TBCheckIn"));
            Set(pay, "txtPriceF", "100");
            // 100 against 90 gives 10 change.
            Assert.Equal("10.0", Ui.Get<Control>(pay, "txtPriceL").Text);
            Ui.Answering(() => Click(pay, "btnOK_Click"));
            DataRow bill = Row("select * from TBCheckIn");
            // The bill keeps the 64 actually consumed next to the charged minimum of 100 and the
            // service of 10. SumShould 110 is their sum, and ReceivedCash 110 is the 90 paid plus
            // the 20 deposit.
            Assert.Equal("1|64|100|10|110|110", string.Join("|", bill["IsSettle"], bill["ConsumPrice"], bill["BaseConsume"], bill["Service"], bill["SumShould"], bill["ReceivedCash"]));
            Assert.Equal(0L, Scalar("select count(*) from TBConsumList"));
            // Both booked lines move to TBEndConsumList on settling.
            Assert.Equal(2L, Scalar("select count(*) from TBEndConsumList"));
            Assert.Equal("1||0|0", string.Join("|", Row("select TableState,InputID,Amount,Deposit from TBTableList where TableID='A1'").ItemArray));
        }

        [Fact]
        public void FreeAndVoidedBillsNeedANoteAndTakeNoMoney()
        {
            // 免单 (free) keeps the dishes as used; 退单 (void) puts them back in stock.
            foreach (string[] way in new[] { new[] { "btnMian_Click", "2", "18" }, new[] { "btnBack_Click", "3", "20" } })
            {
                // way holds the button's handler, the SettleType it writes, and the stock of 101
                // expected afterwards.
                Setup();
                SeatBooking(20);
                CheckOutS pay = new CheckOutS("A1");
                Ui.Answering(() => pay.Show());
                // Without a note, both buttons refuse with the same message and leave the bill
                // open.
                Assert.Equal(new[] { "请输入免单结账的备注信息！" }, Ui.Answering(() => Click(pay, way[0])));
                Assert.Equal(0L, Scalar("select IsSettle from TBCheckIn"));
                Set(pay, "txtMemo", "老板请客");
                Assert.Empty(Ui.Answering(() => Click(pay, way[0])));
                DataRow bill = Row("select * from TBCheckIn");
                // Either way the bill is settled with ConsumPrice 64, nothing received and the
                // note kept in Memos.
                Assert.Equal("1|" + way[1] + "|64|0|老板请客", string.Join("|", bill["IsSettle"], bill["SettleType"], bill["ConsumPrice"], bill["ReceivedCash"], bill["Memos"]));
                // Both lines go to TBEndConsumList marked with the same SettleType as the bill.
                Assert.Equal(2L, Scalar("select count(*) from TBEndConsumList where SettleType=" + way[1]));
                Assert.Equal("1|0|0", string.Join("|", Row("select TableState,Amount,Deposit from TBTableList where TableID='A1'").ItemArray));
                // Free keeps the 2 portions used, leaving 18; void gives them back, leaving 20.
                Assert.Equal(Convert.ToDecimal(way[2]), Dec("select Stock from TBPlaceGoods where MenuID=101"));
            }
        }

        [Fact]
        public void PayFirstCheckoutTakesAnArbitraryPriceOffTheAmountDue()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "0";
            AddConsumB order = new AddConsumB("M1");
            Ui.Answering(() =>
            {
                order.Show();
                Order(order, "101", "2");
                Order(order, "MF", "3");
                When<CheckOutB>(pay =>
                {
                    // chkSY turns on the arbitrary price. Double-clicking the first line, dish
                    // 101, shows pnlSY, where its new price is entered.
                    Ui.Get<CheckBox>(pay, "chkSY").Checked = true;
                    DataGridView lines = Ui.Get<DataGridView>(pay, "gvConsum");
                    lines.Rows[0].Selected = true;
                    Ui.Call(pay, "gvConsum_CellMouseDoubleClick", null, new DataGridViewCellMouseEventArgs(1, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                    Assert.True(Ui.Get<Control>(pay, "pnlSY").Visible);
                    Set(pay, "txtPriceSY", "20");
                    // btnOKSY applies 20 as the new price of the two 28 portions.
                    Click(pay, "btnOKSY_Click");
                    // (28 - 20) x 2 off: 50 paid against 62 leaves 4 change.
                    Assert.Equal("16.0", Ui.Get<Control>(pay, "txtSy").Text);
                    Set(pay, "txtPriceF", "50");
                    Assert.Equal("4.0", Ui.Get<Control>(pay, "txtPriceL").Text);
                    Click(pay, "btnOK_Click");
                }, () => Click(order, "btnCardAdd_Click"));
            });
            order.Close();
            DataRow bill = Row("select * from TBCheckIn");
            // The bill records 16 as SuiyiDisCount, receives 62 - 16 = 46, and stores a fixed note
            // in Memos.
            Assert.Equal("2|62|16|46|因客人要求，进行任意打折", string.Join("|", bill["IsSettle"], bill["ConsumPrice"], bill["SuiyiDisCount"], bill["ReceivedCash"], bill["Memos"]));
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void DeletingABillOfAMultiBillTableGivesBackStockAndMoney()
        {
            Setup();
            ParamInfo.ISDIRECTLY = "1";
            AddConsumA order = new AddConsumA("M1");
            Ui.Answering(() =>
            {
                order.Show();
                // The first bill is two of 101 (56); the second is one of 101 and three of MF, 28
                // + 6 = 34.
                Order(order, "101", "2");
                Click(order, "btnAddConsum_Click");
                Order(order, "101", "1");
                Order(order, "MF", "3");
                Click(order, "btnAddConsum_Click");
                // The newest bill is first: it is paid, then voided; the older one is deleted unpaid.
                When<CheckOutA>(pay =>
                {
                    Set(pay, "txtPriceF", "34");
                    Click(pay, "btnOK_Click");
                }, () => ClickBill(order, "IsSettle", 0));
            });
            // Stock is 20 - 2 - 1 = 17. The table's amount 34 and deposit -34 come from the paid
            // bill alone.
            Assert.Equal(17m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
            Assert.Equal("34|-34", string.Join("|", Row("select Amount,Deposit from TBTableList where TableID='M1'").ItemArray));
            // The confirm question is answered Yes. Row 0 is the paid 34 bill.
            Assert.Equal(new[] { "您确定要删除此单据的开单信息吗？" }, Ui.Answering(() => ClickBill(order, "DelMenu", 0), DialogResult.Yes));
            DataRow paid = Row("select * from TBCheckIn where ConsumPrice=34");
            // A paid bill is voided, not removed: it is settled with SettleType 3, nothing
            // received, and its two lines in TBEndConsumList.
            Assert.Equal("1|3|0", string.Join("|", paid["IsSettle"], paid["SettleType"], paid["ReceivedCash"]));
            Assert.Equal(2L, Scalar("select count(*) from TBEndConsumList where SettleType=3"));
            // The 34 is taken back from the table's amount and deposit.
            Assert.Equal("0|0", string.Join("|", Row("select Amount,Deposit from TBTableList where TableID='M1'").ItemArray));
            // Row 0 is now the unpaid 56 bill. Deleting it removes the bill and its lines.
            Assert.Equal(new[] { "您确定要删除此单据的开单信息吗？" }, Ui.Answering(() => ClickBill(order, "DelMenu", 0), DialogResult.Yes));
            // Only the voided bill's row is left.
            Assert.Equal(1L, Scalar("select count(*) from TBCheckIn"));
            Assert.Equal(0L, Scalar("select count(*) from TBConsumList"));
            // After both deletions all 3 portions of 101 are back in stock, 20.
            Assert.Equal(20m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
            order.Close();
        }
    }
}
