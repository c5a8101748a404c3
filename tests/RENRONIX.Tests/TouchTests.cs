/*
 * xUnit tests that drive the touch front desk's windows without a person and then check the rows
 * they leave. Each test seeds a new database through Setup, builds MainT with its floor, and fires
 * a handler. Steps hands each modal window that opens to the next scripted user action, in the
 * order the windows appear. Order and TouchInfo.AddConsum give tables a bill the way handsets do,
 * while Pay, Keypad, Touch and Menu reach the checkout, ordering and table-menu windows through
 * MainT. Any call that opens a modal window must run inside Steps, because that call does not
 * return until the window closes.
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
    /// The touch front desk: every job MainT opens from its floor, toolbar and table menu, with
    /// the rows each one leaves in record.db.
    /// </summary>
    public class TouchTests
    {
        /// <summary>
        /// Runs a statement whose result is not read. Every SQL text in these tests is built by
        /// joining the tests' own constants and bill numbers.
        /// </summary>
        static void Sql(string sql) => SqlHelper.ExecuteNonQuery(CommandType.Text, sql);
        /// <summary>
        /// Returns the first value as a plain object. Integer columns come back as long, which is
        /// why the checks compare with values such as 2L rather than 2.
        /// </summary>
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);
        /// <summary>
        /// Goes through Convert.ToDecimal so a sum or price compares with a decimal literal
        /// whatever the column's stored type.
        /// </summary>
        static decimal Dec(string sql) => Convert.ToDecimal(Scalar(sql));
        /// <summary>
        /// Takes the first row only. A query that matches nothing throws here rather than returning
        /// null, so a missing bill fails at the read.
        /// </summary>
        static DataRow Row(string sql) => SqlHelper.ExecuteTables(CommandType.Text, sql).Rows[0];
        /// <summary>
        /// Passes a null sender and EventArgs.Empty, so it only suits handlers that ignore both.
        /// Handlers that need a sender or mouse data are called directly with them, as Keypad and
        /// Touch do.
        /// </summary>
        static void Click(object f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);
        /// <summary>
        /// Setting Text raises TextChanged as typing would. That is what lets the checkout windows
        /// recompute boxes such as the change in txtPriceL after txtPriceF is set.
        /// </summary>
        static void Set(Form f, string control, string text) => Ui.Get<Control>(f, control).Text = text;

        /// <summary>
        /// A shop with area 大厅: A1, A2 (type 1, open first and pay later), M1 (type 2, several
        /// bills per table), and two dishes of class 热菜 made at the front place.
        /// </summary>
        static void Setup()
        {
            // Every test starts from a new database, so rows left by one test never reach another.
            Ui.NewDb();
            // The tests call this again after each update of TBSystemConfig, so the changed
            // settings are in place before the next window opens.
            new GlovalFunction().SetSystemConfig();
            // Area 1 sits at place 01, the same place whose stock TBPlaceGoods holds below.
            Sql("insert into TBTableArea (AreaID,AreaName0,AreaName1,OrderID,PlaceID) values (1,'大厅','大厅',1,'01')");
            // Only type 2 is added here. A1 and A2 use type 1, whose bills the checkout checks
            // treat as having no minimum charge and no service.
            Sql("insert into TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) values (2,'快餐','快餐',1,0,0)");
            // All three tables start free (state 1) with no bill, amount or deposit. Opening one
            // sets state 2 and fills InputID.
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values " +
                "('A1','A1','A1',1,1,1,'','',0,0,1,''),('A2','A2','A2',1,1,1,'','',0,0,2,''),('M1','M1','M1',1,2,1,'','',0,0,3,'')");
            // Pick finds this class by its exact name 热菜 in AddConsumST's class box.
            Sql("insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'热菜','热菜',3,1,3,0)");
            // 101 sells at 28 and keeps stock, 102 sells at 2 and does not, and both start
            // discountable. Two 101 and one 102 make the 58 (2 × 28 + 2) that most checks below
            // expect.
            Sql("insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) values " +
                "(101,'宫保鸡丁','宫保鸡丁','GBJD',3,4,28,10,28,0,1,'','',1,'01',0,1,0,1,0,0,0,0,0,0,0,0)," +
                "(102,'米饭','米饭','MF',3,1,2,1,2,0,2,'','',1,'01',0,0,0,1,0,0,0,0,0,0,0,0)");
            // Place 01 holds 20 of 101, so selling two leaves 18, and a void or a returned dish
            // raises it again. IsSale 0 means on sale: the sold-out test turns 101's to 1.
            Sql("insert into TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) values ('01',101,0,20,0,1),('01',102,0,0,0,2)");
        }

        /// <summary>MainT with its floor drawn, as after the login.</summary>
        static MainT Floor()
        {
            // LoadFloor fills lpTable with one button per table, named by TableID, which Touch and
            // Menu look up. Tests that change tables through SQL afterwards call it again.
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
            // Windows already handed a step. A window still open on later ticks is not handed a
            // second one.
            List<Form> done = new List<Form>();
            // Steps run on the UI message loop, where a thrown exception or failed assertion
            // cannot reach the test directly. They are collected here and rethrown after the
            // action returns.
            List<Exception> errors = new List<Exception>();
            // Steps are used in the order the windows appear: the first matching window gets the
            // first step.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(users);
            // A Windows Forms timer ticks on the UI thread. A modal window's own message loop
            // keeps it ticking while the action is blocked waiting for that window.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // A window qualifies only once it is shown, modal and not yet handled. Types
                    // in the System.Windows.Forms namespace are skipped, so only the program's own
                    // forms are driven here.
                    if (f.Visible && f.Modal && !done.Contains(f) && !f.GetType().Namespace.StartsWith("System.Windows.Forms"))
                    {
                        // Marked before the step runs, because the step only starts on a later
                        // message and more ticks can arrive in between.
                        done.Add(f);
                        // Windows beyond the scripted steps are closed unanswered, so an
                        // unexpected dialog cannot block the test forever.
                        Action<Form> user = queue.Count > 0 ? queue.Dequeue() : (g => g.Close());
                        // Run outside the tick, so a window the step opens gets its own turn.
                        f.BeginInvoke(new Action(() =>
                        {
                            // A failing step still closes its window. Without that, the modal loop
                            // would never end and the action could not return to report the
                            // failure.
                            try { user(f); }
                            catch (Exception ex) { errors.Add(ex); f.Close(); }
                        }));
                        // At most one window is taken per tick, so a window opened by a step is
                        // found on a later tick.
                        return;
                    }
                }
            };
            // Started before the action, because the action opens the first modal window itself
            // and does not return until it closes.
            timer.Start();
            List<string> seen;
            // The timer is stopped and disposed in finally, so a failed action leaves no timer
            // ticking into the next test.
            try { seen = Ui.Answering(action); }
            finally { timer.Stop(); timer.Dispose(); }
            // Only the first collected error is rethrown, and ExceptionDispatchInfo keeps its
            // original stack trace.
            if (errors.Count > 0) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(errors[0]).Throw();
            // A step left over means a window the test expected never opened, which fails the test
            // even when every shown window behaved.
            Assert.Empty(queue);
            return seen;
        }



        /// <summary>Orders onto a table the way the handsets and AddConsumST do (a free table is opened for 1 guest); returns its bill.</summary>
        static string Order(string table, string items)
        {
            // AddConsum reports 1 on success. The string is the table ID followed by dish entries,
            // each giving a menu ID and then a count, so A1 with 101 twice and 102 once comes to
            // 58.
            Assert.Equal(1, new TouchInfo().AddConsum(table + items));
            // The bill number is read from the table row, which holds the open bill after
            // ordering.
            return Scalar("select InputID from TBTableList where TableID='" + table + "'").ToString();
        }

        /// <summary>Types a table number on MainT's keypad after the toolbar button and presses 确定.</summary>
        static void Keypad(MainT main, string button, string table)
        {
            // The toolbar handler opens MainT's keypad for that job, and the table number is then
            // typed into txtNumP.
            Click(main, button);
            Ui.Get<Control>(main, "txtNumP").Text = table;
            // button1 is passed as the sender with a left click, standing for the keypad's 确定. The
            // window this opens is what the caller's steps receive.
            Ui.Call(main, "tableNum_Click", Ui.Get<Button>(main, "button1"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>Left click on a table button of the floor.</summary>
        static void Touch(MainT main, string table)
        {
            // The direct cast throws if LoadFloor drew no button with that name.
            Button cb = (Button)Ui.Get<FlowLayoutPanel>(main, "lpTable").Controls[table];
            // A left-button MouseUp opens a job for the table. Menu sends the right button
            // instead, to show the table's details and menu.
            Ui.Call(main, "tableButton_MouseUp", cb, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>Touches the dish rows of AddConsumST (one portion per touch) after picking class 热菜.</summary>
        static void Pick(Form f, params int[] rows)
        {
            // FindStringExact returns -1 when the class is missing, which would leave no class
            // selected.
            ComboBox cls = Ui.Get<ComboBox>(f, "cmbClass");
            cls.SelectedIndex = cls.FindStringExact("热菜");
            // In these tests, row 0 of the dish grid is 宫保鸡丁 and row 1 is 米饭.
            DataGridView menu = Ui.Get<DataGridView>(f, "gvMenu");
            foreach (int r in rows)
            {
                // Each click adds one portion, so repeating an index adds more. Rows 0, 0, 1 order
                // two 101 and one 102, 58 in all.
                Ui.Call(f, "gvMenu_CellClick", menu, new DataGridViewCellEventArgs(0, r));
            }
        }

        [Fact]
        public void OpeningAFreeTableOrdersOntoItsNewBill()
        {
            Setup();
            MainT main = Floor();
            // Touching a free table first opens CheckInST. Once that is confirmed, AddConsumST
            // follows as the second window.
            Assert.Empty(Steps(() => Touch(main, "A1"),
                f =>
                {
                    Assert.IsType<CheckInST>(f);
                    // Four guests and a deposit of 100, both checked on the bill and the table
                    // afterwards.
                    Set(f, "txtMan", "4");
                    Set(f, "txtDeposit", "100");
                    Click(f, "btnOK_Click");
                },
                f =>
                {
                    Assert.IsType<AddConsumST>(f);
                    // Two 宫保鸡丁 and one 米饭: 2 × 28 + 2 = 58.
                    Pick(f, 0, 0, 1);
                    Click(f, "btnOK_Click");
                }));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            // State 2 marks the table as in use with a bill.
            Assert.Equal(2L, table["TableState"]);
            Assert.Equal(100m, Convert.ToDecimal(table["Deposit"]));
            Assert.Equal(58m, Convert.ToDecimal(table["Amount"]));
            // GuestCount comes from the check-in window, not from the order.
            Assert.Equal(4L, Row("select GuestCount from TBCheckIn where InputID='" + table["InputID"] + "'")[0]);
            Assert.Equal(2m, Dec("select sum(Counts) from TBConsumList where MenuID=101 and InputID='" + table["InputID"] + "'"));
            // Only 101 keeps stock: 20 − 2 = 18.
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void OpeningATableBeforeTheFirstShiftStartsPutsItInTheLastShift()
        {
            Setup();
            // Shift 1 runs from 23:58 to 23:59, and shift 2 from 23:59 round to 23:58. Almost
            // every time of day therefore falls in shift 2.
            Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
            MainT main = Floor();
            Assert.Empty(Steps(() => Touch(main, "A1"),
                f =>
                {
                    Assert.IsType<CheckInST>(f);
                    // The check-in is confirmed with no guest count or deposit typed.
                    Click(f, "btnOK_Click");
                    // A refused check-in leaves the window open.
                    if (f.Visible) f.Close();
                }));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            Assert.Equal(2L, table["TableState"]);
            string shift = Scalar("select StrOrderID from TBCheckIn where InputID='" + table["InputID"] + "'").ToString();
            // Before 23:58 the clock lies before the first shift's start, so the bill must carry
            // shift 2. From 23:58 on, the stored value is compared with itself and the check
            // always holds.
            Assert.Equal(DateTime.Now.ToString("HHmm").CompareTo("2358") < 0 ? "2" : shift, shift);
        }
    
        [Fact]
        public void BookingATableThenSeatingItOpensTheBookedBill()
        {
            Setup();
            MainT main = Floor();
            // btnBooking opens the booking list, and its btnNew opens BookingS from inside the
            // first step. That call returns only after the second step has closed BookingS, so the
            // list closes last. The one message expected is 预订成功！.
            Assert.Equal(new[] { "预订成功！" }, Steps(() => Click(main, "btnBooking_Click"),
                f =>
                {
                    Click(f, "btnNew_Click");
                    f.Close();
                },
                f =>
                {
                    Assert.IsType<BookingS>(f);
                    // Name, phone, six guests and a deposit of 200. Guests and deposit reappear on
                    // the bill when the table is seated.
                    Set(f, "txtName", "王先生");
                    Set(f, "txtTel", "13800000000");
                    Set(f, "txtCounts", "6");
                    Set(f, "txtYajin", "200");
                    // The booking is dated tomorrow.
                    Ui.Get<DateTimePicker>(f, "dates").Value = DateTime.Now.AddDays(1);
                    TreeView tables = Ui.Get<TreeView>(f, "tvTable1");
                    // The first table under the first area is A1.
                    tables.SelectedNode = tables.Nodes[0].Nodes[0];
                    Click(f, "btnTable1_Click");
                    TreeView menu = Ui.Get<TreeView>(f, "tvMenu");
                    // The chosen menu node is 宫保鸡丁. Two clicks book two portions (56), which with
                    // the 米饭 added at seating make 58.
                    menu.SelectedNode = menu.Nodes[1].Nodes[0];
                    Click(f, "btnMenu1_Click");
                    Click(f, "btnMenu1_Click");
                    Click(f, "btnOK_Click");
                }));
            DataRow booking = Row("select * from TBBookingMain");
            Assert.Equal("A1", booking["Tables"]);
            // BookingFlag is 1 for a booking not yet seated and becomes 2 once it is seated. A1
            // waits in state 3 meanwhile.
            Assert.Equal(1L, booking["BookingFlag"]);
            Assert.Equal(3L, Scalar("select TableState from TBTableList where TableID='A1'"));

            Assert.Empty(Steps(() => Touch(main, "A1"),
                f =>
                {
                    // A booked table opens CheckInBT instead of CheckInST.
                    Assert.IsType<CheckInBT>(f);
                    Click(f, "btnOK_Click");
                },
                f =>
                {
                    Assert.IsType<AddConsumST>(f);
                    // Row 1 is 米饭, one portion at 2.
                    Pick(f, 1);
                    Click(f, "btnOK_Click");
                }));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            Assert.Equal(2L, table["TableState"]);
            // The deposit of 200 comes from the booking, not from the check-in window.
            Assert.Equal(200m, Convert.ToDecimal(table["Deposit"]));
            Assert.Equal(58m, Convert.ToDecimal(table["Amount"]));
            Assert.Equal(6L, Scalar("select GuestCount from TBCheckIn where InputID='" + table["InputID"] + "'"));
            Assert.Equal(2L, Scalar("select BookingFlag from TBBookingMain"));
        }
    
        [Fact]
        public void CheckingOutInCashClosesTheBillAndFreesTheTable()
        {
            Setup();
            // Two 101 and one 102, 58 on the bill.
            string bill = Order("A1", "↕101↓2↓0↓↕102↓1↓0↓");
            MainT main = Floor();
            // The 顾客结账 keypad with A1 opens CheckOutST.
            Assert.Empty(Steps(() => Keypad(main, "btnCheckOut_Click", "A1"),
                f =>
                {
                    Assert.IsType<CheckOutST>(f);
                    // Amounts show with one decimal place, so 58 reads 58.0.
                    Assert.Equal("58.0", Ui.Get<Control>(f, "txtPriceY").Text);
                    Set(f, "txtPriceF", "100");
                    // Paying 100 against 58 shows 42.0 change in txtPriceL.
                    Assert.Equal("42.0", Ui.Get<Control>(f, "txtPriceL").Text);
                    Click(f, "btnOK_Click");
                }));
            DataRow row = Row("select * from TBCheckIn where InputID='" + bill + "'");
            Assert.Equal(1L, row["IsSettle"]);
            Assert.Equal(58m, Convert.ToDecimal(row["ConsumPrice"]));
            Assert.Equal(58m, Convert.ToDecimal(row["SumShould"]));
            // ReceivedCash stores the 58 due, not the 100 handed over.
            Assert.Equal(58m, Convert.ToDecimal(row["ReceivedCash"]));
            // Settling moves the bill's two lines from TBConsumList into TBEndConsumList.
            Assert.Equal(2L, Scalar("select count(*) from TBEndConsumList where InputID='" + bill + "'"));
            Assert.Equal(0L, Scalar("select count(*) from TBConsumList"));
            DataRow table = Row("select * from TBTableList where TableID='A1'");
            Assert.Equal(1L, table["TableState"]);
            // The freed table is back in state 1 and holds no bill number.
            Assert.Equal("", table["InputID"]);
        }
    
        /// <summary>Opens CheckOutST for the table from MainT's 顾客结账 keypad and lets the user pay; returns the message boxes.</summary>
        static List<string> Pay(string table, Action<Form> user, params Action<Form>[] more)
        {
            // A new MainT each time, so the floor shows tables ordered through SQL or TouchInfo
            // since the last one.
            MainT main = Floor();
            // The first step checks the window type and activates it before the caller's step
            // runs. Any further steps handle windows that the caller's step opens.
            return Steps(() => Keypad(main, "btnCheckOut_Click", table), new Action<Form>[] { f =>
            {
                Assert.IsType<CheckOutST>(f);
                // Xvfb has no window manager to activate the window; its Activated handler picks the keypad's box.
                Ui.Call(f, "CheckOutST_Activated", null, EventArgs.Empty);
                user(f);
            } }.Concat(more).ToArray());
        }

        /// <summary>Touches the entry of a ComboItems picker.</summary>
        static void Choose(Form f, string text)
        {
            // FindStringExact gives -1 for a missing entry and GetItemRectangle then throws, so a
            // mistyped entry fails the step.
            ListBox list = Ui.Get<ListBox>(f, "lstItems");
            System.Drawing.Rectangle r = list.GetItemRectangle(list.FindStringExact(text));
            // The click point lies two pixels inside the entry's rectangle.
            Ui.Call(f, "lstItems_MouseClick", list, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0));
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the box was not already checked.
        /// </summary>
        static void Check(Form f, string box) => Ui.Get<CheckBox>(f, box).Checked = true;

        /// <summary>A member with a stored-value card 8888 (500 on it) and the credit company C1 (100 owed of 1000).</summary>
        static void CardAndCredit()
        {
            // Type 1 holds stored value (IsDeposit 1) and neither earns points nor discounts.
            Sql("insert into TBMenberType (MenberTypeID,MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values (1,'储值卡','储值卡',0,0,0,1)");
            // Card 8888 holds 500 and has the password 000000, which SplitPay types.
            Sql("insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values ('10000001','张三','张三','8888',1,'000000','0','1990-01-01','13800000001',0,500,'0','00000000','N')");
            // C1 may owe up to 1000 and already owes 100. SplitPay finds it by typing YF, the
            // start of its QueryID YFGS.
            Sql("insert into TBCreditCompany (CompanyID,CompanyName0,CompanyName1,Contact0,Contact1,Tel,QueryID,MaxMoney,Amount,CreditAmount,UseYn,States) values ('C1','远方公司','远方公司','李','李','1','YFGS',1000,0,100,0,'N')");
        }

        /// <summary>In a checkout window: 20 from card 8888, 10 coupon, 15 bank card, 5 on credit, the rest in cash.</summary>
        static void SplitPay(Form f)
        {
            // The card payment looks up the card with its password, chooses to pay from the stored
            // value, then takes 20.
            Check(f, "chkCard");
            Set(f, "txtCardCC", "8888");
            Set(f, "txtPWCC", "000000");
            Click(f, "btnCC_Click");
            Ui.Get<RadioButton>(f, "rdoCC").Checked = true;
            Set(f, "txtZFCC", "20");
            Click(f, "btnOKCC_Click");
            // A coupon of 10.
            Check(f, "chkCoupon");
            Set(f, "txtZFDJJ", "10");
            Click(f, "btnOKDJJ_Click");
            // A bank card payment of 15, recorded with card number 6222.
            Check(f, "chkBank");
            Set(f, "txtNunYH", "6222");
            Set(f, "txtZFYH", "15");
            Click(f, "btnOKYH_Click");
            // For credit, the search box gets YF, the company list is clicked with a null sender
            // to pick the match, and 5 is put on C1's account.
            Check(f, "chkGua");
            Set(f, "txtCompanyGZ", "YF");
            Ui.Call(f, "listGZ_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Set(f, "txtZFGZ", "5");
            Click(f, "btnOKGZ_Click");
            // Until the bill is paid, txtPriceL shows the shortfall as a negative number, so
            // negating it gives the exact cash still owed. Here 58 − 20 − 10 − 15 − 5 shows −8,
            // and 8 is typed.
            Set(f, "txtPriceF", (-Convert.ToDecimal(Ui.Get<Control>(f, "txtPriceL").Text)).ToString());
            Click(f, "btnOK_Click");
        }

        /// <summary>The bill row as "SumShould|card|member|cardID|coupon|bank|bank no.|credit|company|cash", with the card, credit account and their logs checked.</summary>
        static string Paid(string bill)
        {
            // The card drops from 500 to 480 after the 20 payment.
            Assert.Equal(480m, Dec("select Amount from TBMenberInfo"));
            // The card log row holds flag 3, the 20 taken and the 480 left.
            Assert.Equal("3|20|480", string.Join("|", Scalar("select Flag from TBCardBusiness"), Dec("select AmountMoney from TBCardBusiness"), Dec("select AmountBalance from TBCardBusiness")));
            // The credit log records 5 added to the 100 already owed, a balance of 105.
            Assert.Equal("5|105", Dec("select CreditAmount from TBCreditList") + "|" + Dec("select BalanceAmount from TBCreditList"));
            Assert.Equal(105m, Dec("select CreditAmount from TBCreditCompany"));
            DataRow row = Row("select * from TBCheckIn where InputID='" + bill + "'");
            // The parts add back to the bill: 20 + 10 + 15 + 5 + 8 = 58.
            return string.Join("|", Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["ReceivedCard"]), row["MenberID"], row["CardID"],
                Convert.ToDecimal(row["ReceivedTicket"]), Convert.ToDecimal(row["ReceivedIC"]), row["ICCardNO"], Convert.ToDecimal(row["ReceivedCredit"]), row["CompanyID"], Convert.ToDecimal(row["ReceivedCash"]));
        }

        [Fact]
        public void CheckOutSplitsTheBillOverCardCouponBankCreditAndCashAndReversingGivesItBack()
        {
            Setup();
            CardAndCredit();
            string bill = Order("A1", "↕101↓2↓0↓↕102↓1↓0↓");
            // No message box appears when the split payment settles.
            Assert.Empty(Pay("A1", SplitPay));
            Assert.Equal("58|20|10000001|8888|10|15|6222|5|C1|8", Paid(bill));
            Assert.Equal(1L, Scalar("select IsSettle from TBCheckIn"));
            // C1's Amount now reads 58 and its CreditAmount 105. After the reversal below they
            // return to 0 and 100.
            Assert.Equal("58|105", Dec("select Amount from TBCreditCompany") + "|" + Dec("select CreditAmount from TBCreditCompany"));

            // 查询帐单: the settled bill is reprinted, then its settlement is reversed: the card and the
            // credit account get their money back and the table holds the bill again.
            MainT main = Floor();
            // btnQuery opens the list of settled bills. The only message expected is 返结帐成功！, from
            // the reversal.
            Assert.Equal(new[] { "返结帐成功！" }, Steps(() => Click(main, "btnQuery_Click"), f =>
            {
                DataGridView bills = Ui.Get<DataGridView>(f, "gvManifest");
                Assert.Equal(1, bills.Rows.Count);
                // The settled bill is chosen through its InputID cell before it is printed and
                // reversed.
                bills.CurrentCell = bills.Rows[0].Cells["InputID"];
                Click(f, "btnPrint_Click");
                Click(f, "btnback_Click");
                // After the reversal, the bill drops out of the list of settled bills.
                Assert.Equal(0, bills.Rows.Count);
                f.Close();
            }));
            Assert.Equal(0L, Scalar("select IsSettle from TBCheckIn"));
            Assert.Equal(500m, Dec("select Amount from TBMenberInfo"));
            // The card log row is deleted rather than offset, and the same happens to the credit
            // log.
            Assert.Equal(0L, Scalar("select count(*) from TBCardBusiness"));
            Assert.Equal("0|100", Dec("select Amount from TBCreditCompany") + "|" + Dec("select CreditAmount from TBCreditCompany"));
            Assert.Equal(0L, Scalar("select count(*) from TBCreditList"));
            // The lines are back in TBConsumList, and SPrice × Counts × CountFlag sums to 58
            // again.
            Assert.Equal(58m, Dec("select sum(SPrice*Counts*CountFlag) from TBConsumList where InputID='" + bill + "'"));
            // A1 is in use again, with the same bill and its 58.
            Assert.Equal("2|" + bill + "|58", string.Join("|", Row("select TableState,InputID,Amount from TBTableList where TableID='A1'").ItemArray.Select(Convert.ToString)));
        }

        [Fact]
        public void WithPointsOnTheDefaultSchemeAloneDiscountsAMemberCardsBill()
        {
            Setup();
            // Points are switched on in the system settings before the discount schemes are added.
            Sql("update TBSystemConfig set IsPoint=1");
            new GlovalFunction().SetSystemConfig();
            // Scheme 1, 八折 at 0.8, is the default, and scheme 2, 半价 at 0.5, is not. Both cover
            // class 3, so every dish here is in range.
            Sql("insert into TBDiscountType (DiscountID,DiscountName0,DiscountName1,DiscountValue,DiscountFlag,OrderID,IsDefault,UseYn) values (1,'八折','八折',0.8,0,1,1,0),(2,'半价','半价',0.5,0,2,0,0)");
            Sql("insert into TBDiscountRange (DiscountID,ClassID,DiscountValue) values (1,3,0.8),(2,3,0.5)");
            // 积分卡 earns points and gives no discount; 折扣卡 gives scheme 2.
            Sql("insert into TBMenberType (MenberTypeID,MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values (1,'积分卡','积分卡',1,0,0,0),(2,'折扣卡','折扣卡',0,0,2,0)");
            Sql("insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values " +
                "('10000001','张三','张三','8888',1,'000000','0','1990-01-01','13800000001',0,0,'0','00000000','N'),('10000002','李四','李四','9999',2,'000000','0','1990-01-01','13800000002',0,0,'0','00000000','N')");
            // A1's bill is 58, for the points card. A2's is 28, for the discount card.
            string points = Order("A1", "↕101↓2↓0↓↕102↓1↓0↓");
            string discount = Order("A2", "↕101↓1↓0↓");
            // Each entry gives the table, the card and the amount expected due once the card is
            // found.
            foreach (string[] way in new[] { new[] { "A1", "8888", "46.4" }, new[] { "A2", "9999", "22.4" } })
            {
                Assert.Empty(Pay(way[0], f =>
                {
                    // The card number goes into txtDisCount, and btnFind applies the card to the
                    // bill.
                    Set(f, "txtDisCount", way[1]);
                    Click(f, "btnFind_Click");
                    Assert.Equal(way[2], Ui.Get<Control>(f, "txtPriceY").Text);
                    Set(f, "txtPriceF", way[2]);
                    Click(f, "btnOK_Click");
                }));
            }
            // Both cards get the default 0.8: 58 × 0.8 = 46.4 with 11.6 off, and 28 × 0.8 = 22.4
            // with 5.6 off, not the 14 that scheme 2's 0.5 would leave.
            Assert.Equal("1|11.6|46.4", string.Join("|", Row("select IsSettle,CardDisCount,ReceivedCash from TBCheckIn where InputID='" + points + "'").ItemArray.Select(v => Convert.ToDecimal(v))));
            Assert.Equal("1|5.6|22.4", string.Join("|", Row("select IsSettle,CardDisCount,ReceivedCash from TBCheckIn where InputID='" + discount + "'").ItemArray.Select(v => Convert.ToDecimal(v))));
        }

        [Fact]
        public void FreeAndVoidedBillsAreClosedWithoutTakingsAndAVoidReturnsTheStock()
        {
            Setup();
            // Two 101 on A1 and three on A2 take the place stock from 20 to 15.
            string free = Order("A1", "↕101↓2↓0↓");
            string voided = Order("A2", "↕101↓3↓0↓");
            Assert.Equal(15m, Dec("select Stock from TBPlaceGoods where MenuID=101"));

            // Both need a memo first.
            Assert.Equal(new[] { "请输入免单结账的备注信息！" }, Pay("A1", f =>
            {
                // Pressing btnMian without a memo shows the one prompt. After the memo is typed,
                // the second press settles the bill free.
                Click(f, "btnMian_Click");
                Set(f, "txtMemo", "老板请客");
                Click(f, "btnMian_Click");
            }));
            DataRow row = Row("select * from TBCheckIn where InputID='" + free + "'");
            // A free bill is settled with SettleType 2: 56 was due, no cash was taken, and the
            // memo is kept.
            Assert.Equal("1|2|56|0|老板请客", string.Join("|", row["IsSettle"], row["SettleType"], Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["ReceivedCash"]), row["Memos"]));
            Assert.Equal(2L, Scalar("select SettleType from TBEndConsumList where InputID='" + free + "'"));
            // Going free keeps the dishes as sold, so stock stays at 15.
            Assert.Equal(15m, Dec("select Stock from TBPlaceGoods where MenuID=101"));

            Assert.Empty(Pay("A2", f =>
            {
                Set(f, "txtMemo", "客人取消");
                // btnBack voids the bill once a memo is typed, and no message appears.
                Click(f, "btnBack_Click");
            }));
            row = Row("select * from TBCheckIn where InputID='" + voided + "'");
            // A void is settled with SettleType 3 and no cash.
            Assert.Equal("1|3|0", string.Join("|", row["IsSettle"], row["SettleType"], Convert.ToDecimal(row["ReceivedCash"])));
            Assert.Equal(3L, Scalar("select SettleType from TBEndConsumList where InputID='" + voided + "'"));
            // The void returns A2's three portions: 15 + 3 = 18.
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
            // Both tables are free again.
            Assert.Equal(0L, Scalar("select count(*) from TBTableList where TableState<>1"));
        }

        [Fact]
        public void CheckoutsBeforeTheFirstShiftOfTheDayFallInTheLastShift()
        {
            Setup();
            // A third table, so each kind of settlement gets its own bill.
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values ('A3','A3','A3',1,1,1,'','',0,0,4,'')");
            Order("A1", "↕101↓2↓0↓");
            Order("A2", "↕101↓1↓0↓");
            Order("A3", "↕102↓1↓0↓");
            // Shifts from 23:58 and 23:59: earlier in the day is still the last shift, begun yesterday.
            Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
            // A1 pays 56 in cash, A2 goes free and A3 is voided, all at about the same time of
            // day.
            Assert.Empty(Pay("A1", f =>
            {
                Set(f, "txtPriceF", "56");
                Click(f, "btnOK_Click");
            }));
            Assert.Empty(Pay("A2", f =>
            {
                Set(f, "txtMemo", "老板请客");
                Click(f, "btnMian_Click");
            }));
            Assert.Empty(Pay("A3", f =>
            {
                Set(f, "txtMemo", "客人取消");
                Click(f, "btnBack_Click");
            }));
            // At exactly 23:58 the clock is inside shift 1. At any other time, 23:59 included, it
            // is in shift 2, either at its start or before the first start.
            string shift = DateTime.Now.ToString("HHmm") == "2358" ? "1" : "2";
            // EndOrderID is the shift of the settlement, checked for all three bills at once.
            Assert.Equal(3L, Scalar("select count(*) from TBCheckIn where IsSettle=1 and EndOrderID='" + shift + "'"));
            Assert.Equal(0L, Scalar("select count(*) from TBConsumList"));
            Assert.Equal(0L, Scalar("select count(*) from TBTableList where TableState<>1"));
        }
    
        [Fact]
        public void AmountDueIsTheMinimumChargePlusServiceLessDepositRoundedAsConfigured()
        {
            Setup();
            // Type 3 has a minimum charge of 100 and a 10% service rate.
            Sql("insert into TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) values (3,'包间','包间',0,100,0.1)");
            Sql("update TBTableList set TableType=3 where TableID in ('A1','A2')");
            string bill = Order("A1", "↕101↓2↓0↓↕102↓1↓0↓");
            // A2 holds five 101, 140.
            Order("A2", "↕101↓5↓0↓");
            // Both tables get a deposit of 20.5, which is taken off the amount due.
            Sql("update TBTableList set Deposit=20.5");

            // 58 is below the minimum 100: 100 + 10% of 100 - 20.5 = 89.5; short cash is refused.
            Assert.Equal(new[] { "付款金额不足，不能结帐！" }, Pay("A1", f =>
            {
                // The boxes in turn show consumption 58, minimum 100, service of 10% of the
                // minimum, deposit 20.5 and 89.5 due.
                Assert.Equal("58.0|100.0|10.0|20.5|89.5", string.Join("|", new[] { "txtPrice", "txtMin", "txtService", "txtDeposit", "txtPriceY" }.Select(c => Ui.Get<Control>(f, c).Text)));
                Set(f, "txtPriceF", "50");
                Click(f, "btnOK_Click");
                // The refused settlement leaves the window open, and its message is the one that
                // Pay returns.
                Assert.True(f.Visible);
                // 任意定价: the guest pays 89, the 0.5 is written off.
                Click(f, "btnPrice_Click");
                Assert.Equal("89.5", Ui.Get<Control>(f, "txtYSDJ").Text);
                Set(f, "txtJEDJ", "89");
                // The guest pays 89 against the fixed 89.5.
                Click(f, "btnOKDJ_Click");
            }));
            DataRow row = Row("select * from TBCheckIn where InputID='" + bill + "'");
            // SumShould is 110, the minimum plus service. DJDisCount keeps the 0.5 written off,
            // and ReceivedCash is 109.5, the 89 paid plus the 20.5 deposit.
            Assert.Equal("1|1|58|100|10|110|0.5|109.5", string.Join("|", row["IsSettle"], row["SettleType"], Convert.ToDecimal(row["ConsumPrice"]), Convert.ToDecimal(row["BaseConsume"]),
                Convert.ToDecimal(row["Service"]), Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["DJDisCount"]), Convert.ToDecimal(row["ReceivedCash"])));

            // Above the minimum the service is 10% of the bill: 140 + 14 - 20.5 = 133.5, rounded down (2), up (1) or to the nearest unit, halves up (3).
            foreach (var round in new[] { ("2", "133.0"), ("1", "134.0"), ("3", "134.0") })
            {
                // 140 + 14 − 20.5 = 133.5. IsRounding 2 takes it down to 133, 1 takes it up to
                // 134, and 3 rounds to the nearest unit with halves up, also 134.
                Sql("update TBSystemConfig set IsRounding=" + round.Item1);
                new GlovalFunction().SetSystemConfig();
                // The window is closed unpaid each time, so A2's bill stays open for the next
                // setting. Pay's messages are not checked here.
                Pay("A2", f =>
                {
                    Assert.Equal("14.0|" + round.Item2, Ui.Get<Control>(f, "txtService").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                    f.Close();
                });
            }
        }

        [Fact]
        public void DiscountSchemeAndFreeDiscountApplyToDiscountableDishesOnly()
        {
            Setup();
            // Scheme 1 is not the default here, so nothing is discounted until it is picked.
            Sql("insert into TBDiscountType (DiscountID,DiscountName0,DiscountName1,DiscountValue,DiscountFlag,OrderID,IsDefault,UseYn) values (1,'八折','八折',0.8,0,1,0,0)");
            Sql("insert into TBDiscountRange (DiscountID,ClassID,DiscountValue) values (1,3,0.8)");
            // 米饭 can no longer be discounted.
            Sql("update TBMenuList set IsDiscount=0 where MenuID=102");
            // Two 101 and five 102: 56 + 10 = 66.
            string bill = Order("A1", "↕101↓2↓0↓↕102↓5↓0↓");
            Assert.Empty(Pay("A1", f =>
            {
                Assert.Equal("66.0", Ui.Get<Control>(f, "txtPriceY").Text);
                // lbUser opens the scheme picker, which the second step answers with 八折. The click
                // returns only after that window closes.
                Click(f, "lbUser_Click");
                // 八折 on the two 28 dishes only: 66 - 11.2.
                Assert.Equal("11.2|54.8", Ui.Get<Control>(f, "txtSale").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                // 任意打折 on a line: 22.4 down to 20 for both portions.
                Check(f, "chkSY");
                // chkSY is ticked before the lines are double-clicked for free pricing of a single
                // line.
                DataGridView lines = Ui.Get<DataGridView>(f, "gvConsum");
                lines.Rows[1].Selected = true;
                // Row 1 is the 米饭 line, which is not discountable, so the pricing panel stays
                // hidden.
                Ui.Call(f, "gvConsum_CellMouseDoubleClick", lines, new DataGridViewCellMouseEventArgs(0, 1, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                Assert.False(Ui.Get<Panel>(f, "pnlSY").Visible);
                lines.Rows[1].Selected = false;
                lines.Rows[0].Selected = true;
                // Row 0 is the 宫保鸡丁 line, and its price per portion goes from 22.4 to 20.
                Ui.Call(f, "gvConsum_CellMouseDoubleClick", lines, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                Set(f, "txtPriceSY", "20");
                Click(f, "btnOKSY_Click");
                // The 宫保鸡丁 line now comes to 2 × 20 = 40 and 米饭 to 10. That makes 50 due, shown as
                // −50 before payment.
                Assert.Equal("-50.0", Ui.Get<Control>(f, "txtPriceL").Text);
                Set(f, "txtPriceF", "50");
                Click(f, "btnOK_Click");
            }, f => Choose(f, "八折")));
            DataRow row = Row("select * from TBCheckIn where InputID='" + bill + "'");
            // The parts add back to 66: 11.2 for the scheme, 4.8 of free discount (44.8 − 40) and
            // 50 cash.
            Assert.Equal("66|11.2|1|4.8|50", string.Join("|", Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["CardDisCount"]), row["DisCountType"], Convert.ToDecimal(row["SuiyiDisCount"]), Convert.ToDecimal(row["ReceivedCash"])));
            // ZPrice holds the final price per portion: 20 for 宫保鸡丁 and 2 for 米饭.
            Assert.Equal("20|2", Dec("select ZPrice from TBEndConsumList where MenuID=101") + "|" + Dec("select ZPrice from TBEndConsumList where MenuID=102"));

            // A member card of a discount type gives its rate and earns points on what is paid.
            Sql("insert into TBMenberType (MenberTypeID,MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values (1,'金卡','金卡',1,0,1,0)");
            // 金卡 earns points and discounts with scheme 1, and its member starts with 10 points.
            Sql("insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values ('10000001','张三','张三','8888',1,'000000','0','1990-01-01','13800000001',10,0,'0','00000000','N')");
            // WriteCardID is switched on before the second bill.
            Sql("update TBSystemConfig set WriteCardID=1");
            new GlovalFunction().SetSystemConfig();
            // The same order again, on A2, 66 in all.
            bill = Order("A2", "↕101↓2↓0↓↕102↓5↓0↓");
            Assert.Empty(Pay("A2", f =>
            {
                Set(f, "txtDisCount", "8888");
                Click(f, "btnFind_Click");
                // The card brings scheme 1 without the picker: the same 11.2 off and 54.8 due.
                Assert.Equal("11.2|54.8", Ui.Get<Control>(f, "txtSale").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                Set(f, "txtPriceF", "54.8");
                Click(f, "btnOK_Click");
            }));
            row = Row("select * from TBCheckIn where InputID='" + bill + "'");
            // The card is stored as the discount card and the member as the point card, which
            // earns 54.8 points on the amount paid.
            Assert.Equal("11.2|8888|10000001|10000001|54.8", string.Join("|", Convert.ToDecimal(row["CardDisCount"]), row["DisCountCard"], row["MenberID"], row["PointCard"], Convert.ToDecimal(row["PointNum"])));
            // 10 + 54.8 = 64.8 points.
            Assert.Equal(64.8m, Dec("select Point from TBMenberInfo"));
        }
    
        /// <summary>Types a dish code and a quantity in AddConsumA/B and presses Enter in the quantity box.</summary>
        static void Type(Form f, string code, string count)
        {
            Set(f, "txtID", code);
            Set(f, "txtNum", count);
            // Enter in the quantity box adds the typed dish to the order list.
            Ui.Call(f, "txtNum_KeyDown", null, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>Orders two of dish 101 in AddConsumAT and opens the bill's checkout from its 结账 cell.</summary>
        static void OrderAndOpenTheBill(Form f)
        {
            // Two 101 are added and saved, which gives the table its first bill.
            Type(f, "101", "2");
            Click(f, "btnAddConsum_Click");
            DataGridView bills = Ui.Get<DataGridView>(f, "gvMain");
            // A click in the IsSettle column of the first bill row opens CheckOutAT, which the
            // next step handles. The click returns once that window closes, and only then is the
            // order window closed.
            Ui.Call(f, "gvMain_CellMouseClick", bills, new DataGridViewCellMouseEventArgs(bills.Columns["IsSettle"].Index, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            f.Close();
        }

        [Fact]
        public void AQuickSaleTablePaysItsBillsInCheckOutAT()
        {
            Setup();
            CardAndCredit();
            // With IsDirectly on, the quick-sale table M1 opens AddConsumAT, ordering first and
            // paying later. Without it, the same table opens AddConsumBT, as the pay-first tests
            // show.
            Sql("update TBSystemConfig set IsDirectly=1");
            new GlovalFunction().SetSystemConfig();
            MainT main = Floor();
            Assert.Empty(Steps(() => Touch(main, "M1"),
                f =>
                {
                    Assert.IsType<AddConsumAT>(f);
                    Type(f, "101", "2");
                    Type(f, "102", "1");
                    Click(f, "btnAddConsum_Click");
                    DataGridView bills = Ui.Get<DataGridView>(f, "gvMain");
                    // The saved order forms a single bill row.
                    Assert.Equal(1, bills.Rows.Count);
                    // This click opens CheckOutAT for the second step and returns once it closes,
                    // so the check after it sees the bill already paid.
                    Ui.Call(f, "gvMain_CellMouseClick", bills, new DataGridViewCellMouseEventArgs(bills.Columns["IsSettle"].Index, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    // A paid bill stays listed as 已结账 until the table is cleared.
                    Assert.Equal("已结账", bills.Rows[0].Cells["IsSettle"].Value);
                    f.Close();
                },
                f =>
                {
                    Assert.IsType<CheckOutAT>(f);
                    // The Activated handler is called directly, for the same reason as in Pay.
                    Ui.Call(f, "CheckOutAT_Activated", null, EventArgs.Empty);
                    Assert.Equal("58.0", Ui.Get<Control>(f, "txtPriceY").Text);
                    SplitPay(f);
                }));
            string bill = Scalar("select InputID from TBCheckIn").ToString();
            Assert.Equal("58|20|10000001|8888|10|15|6222|5|C1|8", Paid(bill));
            // The quick-sale bill is marked IsSettle 2 while the table is not cleared. Clearing
            // turns it to 1.
            Assert.Equal("M1|2", Scalar("select TableID from TBCheckIn") + "|" + Scalar("select IsSettle from TBCheckIn"));
            // Its two lines stay in TBConsumList.
            Assert.Equal(2L, Scalar("select count(*) from TBConsumList where InputID='" + bill + "'"));
        }

        [Fact]
        public void ACheckOutATThatFailsMidwayChargesTheCardOnceWhenPaidAgain()
        {
            Setup();
            CardAndCredit();
            Sql("update TBSystemConfig set IsDirectly=1");
            new GlovalFunction().SetSystemConfig();
            MainT main = Floor();
            // The messages are not checked, since the first 确定 may or may not show one.
            Steps(() => Touch(main, "M1"),
                OrderAndOpenTheBill,
                f =>
                {
                    Ui.Call(f, "CheckOutAT_Activated", null, EventArgs.Empty);
                    Check(f, "chkCard");
                    Set(f, "txtCardCC", "8888");
                    Set(f, "txtPWCC", "000000");
                    Click(f, "btnCC_Click");
                    Ui.Get<RadioButton>(f, "rdoCC").Checked = true;
                    // 56 from the card pays the whole bill of two 101.
                    Set(f, "txtZFCC", "56");
                    Click(f, "btnOKCC_Click");
                    // The card pays it all and the cash box is cleared: the first 确定 fails on the
                    // empty cash, and the cashier types 0 and settles again.
                    Set(f, "txtPriceF", "");
                    Click(f, "btnOK_Click");
                    // A second attempt is made only if the first left the window open.
                    if (f.Visible)
                    {
                        Set(f, "txtPriceF", "0");
                        Click(f, "btnOK_Click");
                    }
                });
            // The card is charged once (500 − 56 = 444) with one log row, and the bill stands at
            // IsSettle 2.
            Assert.Equal("444|1|2", Dec("select Amount from TBMenberInfo") + "|" + Scalar("select count(*) from TBCardBusiness") + "|" + Scalar("select IsSettle from TBCheckIn"));
        }

        [Fact]
        public void APayFirstTablePaysBeforeOrderingInCheckOutBT()
        {
            Setup();
            CardAndCredit();
            MainT main = Floor();
            Assert.Empty(Steps(() => Touch(main, "M1"),
                f =>
                {
                    // Without IsDirectly, M1 opens AddConsumBT.
                    Assert.IsType<AddConsumBT>(f);
                    Type(f, "101", "2");
                    Type(f, "102", "1");
                    // btnCardAdd opens CheckOutBT for the next step before the order window is
                    // closed.
                    Click(f, "btnCardAdd_Click");
                    f.Close();
                },
                f =>
                {
                    Assert.IsType<CheckOutBT>(f);
                    Ui.Call(f, "CheckOutBT_Activated", null, EventArgs.Empty);
                    Assert.Equal("58.0", Ui.Get<Control>(f, "txtPriceY").Text);
                    SplitPay(f);
                }));
            string bill = Scalar("select InputID from TBCheckIn").ToString();
            Assert.Equal("58|20|10000001|8888|10|15|6222|5|C1|8", Paid(bill));
            Assert.Equal("M1", Scalar("select TableID from TBCheckIn"));
            // Two lines in all, counted over both line tables so the check holds whichever one
            // keeps them.
            Assert.Equal(2L, Scalar("select (select count(*) from TBConsumList where InputID=@0) + (select count(*) from TBEndConsumList where InputID=@0)".Replace("@0", "'" + bill + "'")));
            // Stock still falls by two when paying first.
            Assert.Equal(18m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
        }

        [Fact]
        public void APayFirstTablePaysBeforeTheFirstShiftOfTheDayInTheLastShift()
        {
            Setup();
            // Shifts from 23:58 and 23:59: earlier in the day still belongs to the last one.
            Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
            // At exactly 23:58 the clock is inside shift 1, otherwise in shift 2.
            string shift = DateTime.Now.ToString("HHmm") == "2358" ? "1" : "2";
            MainT main = Floor();
            Assert.Empty(Steps(() => Touch(main, "M1"),
                f =>
                {
                    Type(f, "101", "2");
                    Click(f, "btnCardAdd_Click");
                    f.Close();
                },
                f =>
                {
                    Ui.Call(f, "CheckOutBT_Activated", null, EventArgs.Empty);
                    Set(f, "txtPriceF", "56");
                    Click(f, "btnOK_Click");
                    // Closed if the payment left it open, so the test goes on to the shift check.
                    if (f.Visible) f.Close();
                }));
            // The bill is opened and settled in the same shift.
            Assert.Equal(shift + "|" + shift, string.Join("|", Row("select StrOrderID,EndOrderID from TBCheckIn").ItemArray.Select(Convert.ToString)));
        }

        /// <summary>LoginT as the next operator uses it: user 0000, password 0000, 确定.</summary>
        static void LogIn(Form f)
        {
            // The Load handler is called directly to set up the window before its fields are
            // filled.
            Ui.Call(f, "LoginT_Load", null, EventArgs.Empty);
            // The user code goes into lbUser's Tag, and the password into the txtPW label.
            Ui.Get<Label>(f, "lbUser").Tag = "0000";
            Ui.Get<Label>(f, "txtPW").Text = "0000";
            Click(f, "btnOK_Click");
        }

        [Fact]
        public void ShiftHandoverPrintsTheTakingsSinceTheLoginThenTheNextOperatorLogsIn()
        {
            Setup();
            ParamInfo.LOGIN_GUBUM = 1;
            ParamInfo.LOGIN_CNT = 5;
            Order("A1", "↕101↓2↓0↓↕102↓1↓0↓");
            // 58 is paid with an 8 coupon and 50 cash, which the first slip totals.
            Pay("A1", f =>
            {
                Check(f, "chkCoupon");
                Set(f, "txtZFDJJ", "8");
                Click(f, "btnOKDJJ_Click");
                Set(f, "txtPriceF", "50");
                Click(f, "btnOK_Click");
            });
            // Times are kept to the second: the next login comes a second after this bill.
            System.Threading.Thread.Sleep(1100);
            MainT main = Floor();
            // Each btnClass click prints a handover slip and then opens LoginT for the next
            // operator.
            List<string> slips = Ui.Slips(() =>
            {
                Assert.Empty(Steps(() => Click(main, "btnClass_Click"), LogIn));
                Assert.Empty(Steps(() => Click(main, "btnClass_Click"), LogIn));
            });
            main.Dispose();
            Assert.Equal(2, slips.Count);
            // The first slip covers the bill taken since the login: 58 consumed, 8 in coupons and
            // 50 in cash.
            Assert.StartsWith("EndWork58\nCounterID: 01\n", slips[0]);
            Assert.Contains("\nConsumPrice: 58.0\nReceivedTicket: 8.0\n", slips[0]);
            Assert.Contains("\nReceivedCash: 50.0\nMoneyU: 50.0\n", slips[0]);
            Assert.Contains("\nUserID: 管理员\n", slips[0]);
            // The second shift starts at the login and has taken nothing yet.
            Assert.Contains("\nConsumPrice: 0.0\nReceivedTicket: 0.0\n", slips[1]);
        }
    
        [Fact]
        public void MergedTablesAreCheckedOutTogetherOnTheMainBill()
        {
            Setup();
            // A2 becomes a room type with a minimum of 100 and 10% service, while A1 keeps type 1.
            Sql("insert into TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) values (3,'包间','包间',0,100,0.1)");
            Sql("update TBTableList set TableType=3 where TableID='A2'");
            string main1 = Order("A1", "↕101↓2↓0↓↕102↓1↓0↓");
            string second = Order("A2", "↕101↓5↓0↓");
            MainT main = Floor();
            // btnSum opens the merge window. The only message expected is 餐台合并成功！.
            Assert.Equal(new[] { "餐台合并成功！" }, Steps(() => Click(main, "btnSum_Click"), f =>
            {
                TreeView tables = Ui.Get<TreeView>(f, "tvTable1");
                for (int i = 0; i < 2; i++)
                {
                    // The first entry is chosen and added twice, adding two tables. The check
                    // below finds both A1's and A2's bills grouped under A1's bill.
                    tables.SelectedNode = tables.Nodes[0].Nodes[0];
                    Click(f, "btnTable1_Click");
                }
                Click(f, "btnOK_Click");
            }));
            Assert.Equal(2L, Scalar("select count(*) from TBCheckIn where GroupID='" + main1 + "'"));

            // A1 58 (type 1, no charges) + A2 140 (10% service) = 198 + 14.
            Assert.Empty(Pay("A1", f =>
            {
                // 58 + 140 = 198. Service is 10% of A2's 140, which is above its minimum, and A1
                // adds none, so 198 + 14 = 212.
                Assert.Equal("198.0|14.0|212.0", Ui.Get<Control>(f, "txtPrice").Text + "|" + Ui.Get<Control>(f, "txtService").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                Set(f, "txtPriceF", "212");
                Click(f, "btnOK_Click");
            }));
            DataRow row = Row("select * from TBCheckIn where InputID='" + main1 + "'");
            // The main bill holds the whole 198 and the 212 paid.
            Assert.Equal("1|198|212|212", string.Join("|", row["IsSettle"], Convert.ToDecimal(row["ConsumPrice"]), Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["ReceivedCash"])));
            row = Row("select * from TBCheckIn where InputID='" + second + "'");
            // A2's bill keeps its 14 service but owes nothing, and its memo names the main bill.
            Assert.Equal("1|0|14|0|联合结账，结账账单号：" + main1, string.Join("|", row["IsSettle"], Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["Service"]), Convert.ToDecimal(row["ReceivedCash"]), row["Memos"]));
            // Three lines are closed: two from A1 and one from A2.
            Assert.Equal(3L, Scalar("select count(*) from TBEndConsumList"));
            Assert.Equal(0L, Scalar("select count(*) from TBTableList where TableState<>1"));
        }
    
        /// <summary>Right click on a table button, then the entry of the table menu.</summary>
        static void Menu(MainT main, string table, string entry)
        {
            // The right-button MouseUp selects the table and shows its details and the table menu.
            Button cb = (Button)Ui.Get<FlowLayoutPanel>(main, "lpTable").Controls[table];
            Ui.Call(main, "tableButton_MouseUp", cb, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            // The tests use lb6 for SetState, lb4 for ChangeTable and lb7 for clearing the table.
            Ui.Call(main, "lb_Click", Ui.Get<Label>(main, entry), EventArgs.Empty);
        }

        [Fact]
        public void StateSettingStopsAndFreesATableAndChangingTablesMovesTheBill()
        {
            Setup();
            MainT main = Floor();
            Assert.Empty(Steps(() => Menu(main, "A2", "lb6"), f =>
            {
                Assert.IsType<SetState>(f);
                // Index 1 stops the table, which is stored as state 4.
                Ui.Get<ComboBox>(f, "cmbState").SelectedIndex = 1;
                Click(f, "btnOK_Click");
            }));
            Assert.Equal(4L, Scalar("select TableState from TBTableList where TableID='A2'"));
            // Touching a stopped table opens SetState.
            Assert.Empty(Steps(() => Touch(main, "A2"), f =>
            {
                Assert.IsType<SetState>(f);
                // Index 0 frees the table again.
                Ui.Get<ComboBox>(f, "cmbState").SelectedIndex = 0;
                Click(f, "btnOK_Click");
            }));
            Assert.Equal(1L, Scalar("select TableState from TBTableList where TableID='A2'"));

            string bill = Order("A1", "↕101↓2↓0↓");
            // A deposit is set through SQL so the move can be seen to carry it.
            Sql("update TBTableList set Deposit=30 where TableID='A1'");
            // The floor is reloaded so A1's button shows the new bill.
            main.LoadFloor();
            Assert.Equal(new[] { "餐台更换成功！" }, Steps(() => Menu(main, "A1", "lb4"), f =>
            {
                Assert.IsType<ChangeTable>(f);
                ListBox to = Ui.Get<ListBox>(f, "lstNew");
                to.SelectedIndex = to.FindStringExact("A2");
                Click(f, "btnOK_Click");
            }));
            // A1 is left free, with no bill, amount or deposit.
            Assert.Equal("1||0|0", string.Join("|", Row("select TableState,InputID,Amount,Deposit from TBTableList where TableID='A1'").ItemArray.Select(Convert.ToString)));
            // A2 takes over the bill, its 56 and the 30 deposit.
            Assert.Equal("2|" + bill + "|56|30", string.Join("|", Row("select TableState,InputID,Amount,Deposit from TBTableList where TableID='A2'").ItemArray.Select(Convert.ToString)));
            Assert.Equal("A2", Scalar("select TableID from TBCheckIn where InputID='" + bill + "'"));
            // The move is logged with both tables and the bill.
            Assert.Equal("A1|A2|" + bill, string.Join("|", Row("select FromTable,ToTable,InputID from TBTableChange").ItemArray));
        }

        [Fact]
        public void TheKitchenIsNotifiedOfTheChosenDishes()
        {
            Setup();
            // A kitchen place 02 that is not the front, and every dish is moved to it.
            Sql("insert into TBPlace (PlaceID,PlaceName0,PlaceName1,IsFront,IsStock,IsConsume,Print0,DeliveryID,OrderID) values ('02','厨房','厨房',0,1,1,'本地打印','0',2)");
            Sql("update TBMenuList set PlaceID='02'");
            Order("A1", "↕101↓2↓0↓↕102↓3↓0↓");
            MainT main = Floor();
            List<string> slips = Ui.Slips(() => Assert.Equal(new[] { "厨房通知成功！" }, Steps(() => Keypad(main, "btnCook_Click", "A1"), f =>
            {
                Assert.IsType<CookNotice>(f);
                DataGridView dishes = Ui.Get<DataGridView>(f, "gvConsum");
                // Both of A1's dish lines are listed.
                Assert.Equal(2, dishes.Rows.Count);
                // Only the first line, 宫保鸡丁, is ticked for the notice.
                dishes.Rows[0].Cells["States"].Value = true;
                // rdoNotice1 puts [加快] before the remark on the slip.
                Ui.Get<RadioButton>(f, "rdoNotice1").Checked = true;
                Set(f, "txtRemark", "客人赶时间");
                Click(f, "btnOK_Click");
                f.Close();
            })));
            // Exactly one slip is printed, and it holds the ticked dish only.
            string slip = Assert.Single(slips);
            Assert.Contains("厨房知会单 (A1)", slip);
            Assert.Contains("[加快]客人赶时间", slip);
            Assert.Contains("宫保鸡丁  2/盘", slip);
            Assert.DoesNotContain("米饭", slip);
        }

        [Fact]
        public void ASoldOutDishCannotBeOrdered()
        {
            Setup();
            MainT main = Floor();
            Assert.Equal(new[] { "菜品沽清处理成功！" }, Steps(() => Click(main, "btnGuqing_Click"), f =>
            {
                ListBox dishes = Ui.Get<ListBox>(f, "list1");
                dishes.SelectedIndex = dishes.FindStringExact("宫保鸡丁");
                // 宫保鸡丁 is moved to the sold-out list and saved.
                Click(f, "btnAdd_Click");
                Click(f, "btnSave_Click");
                f.Close();
            }));
            // 101 is now marked IsSale 1, while 102 stays 0.
            Assert.Equal("1|0", Scalar("select IsSale from TBPlaceGoods where MenuID=101") + "|" + Scalar("select IsSale from TBPlaceGoods where MenuID=102"));
            // On the pay-first table M1, the sold-out dish is refused with a message and 米饭 is
            // still added, which leaves one line.
            Assert.Equal(new[] { "因此产品已沽清，暂停销售！" }, Steps(() => Touch(main, "M1"), f =>
            {
                Type(f, "101", "1");
                Type(f, "102", "1");
                Assert.Equal(1, Ui.Get<DataGridView>(f, "gvConsum").Rows.Count);
                f.Close();
            }));
        }
    
        [Fact]
        public void RequestsFromTableTerminalsAreHandledWhenTheFloorRefreshes()
        {
            Setup();
            // Ring 1 is the call that prints as 加水.
            Sql("insert into TBServiceRing (RingID,RingName0,RingName1) values ('1','加水','加水')");
            MainT main = Floor();
            // Three requests: m1 opens A1 for three guests, m2 moves from A1 to A2, and m3 rings
            // A2 with ring 1. The checks below show each effect.
            Sql("insert into TBTouch (MainID,TableID,TableIDOld,Counts,Flag,Message) values ('m1','A1','',3,0,''),('m2','A2','A1',0,1,''),('m3','A2','',0,3,'1')");
            List<string> slips = Ui.Slips(() =>
            {
                // MainT's timer reloads the floor, and reads TBTouch, on every 22nd tick.
                for (int i = 0; i < 22; i++)
                {
                    // Called 22 times with a null sender, so the last call reaches the poll.
                    Click(main, "timer1_Tick");
                }
            });
            // Handled requests are deleted.
            Assert.Equal(0L, Scalar("select count(*) from TBTouch"));
            DataRow table = Row("select * from TBTableList where TableID='A2'");
            Assert.Equal(2L, table["TableState"]);
            // The bill opened for A1 now belongs to A2, still with three guests.
            Assert.Equal("A2|3", string.Join("|", Row("select TableID,GuestCount from TBCheckIn where InputID='" + table["InputID"] + "'").ItemArray));
            Assert.Equal(1L, Scalar("select TableState from TBTableList where TableID='A1'"));
            // One slip: the ring message printed for A2.
            Assert.Contains("服务铃打印(A2)\nMsg: 内容：加水", Assert.Single(slips));
            // txtUse shows 1, matching the single table left in use.
            Assert.Equal("1", Ui.Get<Control>(main, "txtUse").Text);

            // A request that fails (its table's type is not set up) is reported once, and the
            // ones after it are handled on the next poll.
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values ('B1','B1','B1',1,9,1,'','',0,0,4,'')");
            Sql("insert into TBTouch (MainID,TableID,TableIDOld,Counts,Flag,Message) values ('m4','B1','',2,0,''),('m5','A1','',2,0,'')");
            // The first poll stops at m4's failure, so m4's row is gone and m5's remains.
            new TouchInfo().CheckState();
            Assert.Equal(1L, Scalar("select count(*) from TBTouch"));
            new TouchInfo().CheckState();
            // The second poll opens A1, leaves B1 free and leaves no requests.
            Assert.Equal("2|1|0", Scalar("select TableState from TBTableList where TableID='A1'") + "|" + Scalar("select TableState from TBTableList where TableID='B1'") + "|" + Scalar("select count(*) from TBTouch"));
        }

        [Fact]
        public void HandsetOrdersBeforeTheFirstShiftTakeTheLastShift()
        {
            Setup();
            // Now lies before the first shift's start today (unless it is 23:58 itself).
            Sql("insert into TBOrderList (OrderID,StartTime,EndTime) values ('1','2358','2359'),('2','2359','2358')");
            string last = DateTime.Now.ToString("HHmm") == "2358" ? "1" : "2";
            // A pay-first table, then a quick-sale table settled at once and later paid later.
            Order("A1", "↕101↓1↓0↓");
            Assert.Equal(1, new TouchInfo().AddConsum("M1↕101↓1↓0↓"));
            Sql("update TBSystemConfig set IsDirectly=1");
            new GlovalFunction().SetSystemConfig();
            Assert.Equal(1, new TouchInfo().AddConsum("M1↕102↓1↓0↓"));
            // Bills in InputID order: A1's first, then M1's two.
            DataTable bills = SqlHelper.ExecuteTables(CommandType.Text, "select TableID,StrOrderID from TBCheckIn order by InputID");
            // All three bills carry the expected shift, whether M1's bill was made with IsDirectly
            // off or on.
            Assert.Equal(new[] { "A1|" + last, "M1|" + last, "M1|" + last }, bills.Rows.Cast<DataRow>().Select(r => r["TableID"] + "|" + r["StrOrderID"]));
        }

        [Fact]
        public void ATakeawayIsHandedToACourierInTheDeliveryList()
        {
            Setup();
            MainT main = Floor();
            Click(main, "btnOut_Click");
            // TakeAwayT is shown without blocking, so it is found among the open forms right after
            // the click.
            Form order = Application.OpenForms.Cast<Form>().Single(f => f is TakeAwayT);
            // Steps runs with no steps, so any modal window the typing opens is closed, and no
            // message is allowed.
            Assert.Empty(Steps(() =>
            {
                Set(order, "txtTel", "13900000003");
                Set(order, "txtAdd", "人民路1号");
                Type(order, "101", "1");
                Click(order, "btnAddConsum_Click");
            }));
            string bill = Scalar("select InputID from TBWaimaiList").ToString();
            // The new takeaway is stored with States 0, the phone and the address.
            Assert.Equal("0|13900000003|人民路1号", string.Join("|", Row("select States,Tel,Adds from TBWaimaiList").ItemArray));

            Assert.Empty(Steps(() => Click(main, "btnPaotui_Click"), f =>
            {
                DataGridView orders = Ui.Get<DataGridView>(f, "gvManifest");
                Assert.Equal(bill, orders.Rows[0].Cells["InputID"].Value);
                // States 0 shows as 未参与, and clicking that cell opens PaotuiListS for the next
                // step.
                Assert.Equal("未参与", orders.Rows[0].Cells["States"].Value);
                Ui.Call(f, "gvManifest_CellContentClick", orders, new DataGridViewCellEventArgs(orders.Columns["States"].Index, 0));
                f.Close();
            }, f =>
            {
                Assert.IsType<PaotuiListS>(f);
                // Index 2 of cmbStates stores States 2 with the courier's name and phone.
                Ui.Get<ComboBox>(f, "cmbStates").SelectedIndex = 2;
                Set(f, "txtName", "小李");
                Set(f, "txtTel", "13700000000");
                Click(f, "btnOK_Click");
            }));
            Assert.Equal("2|小李|13700000000", string.Join("|", Row("select States,paotuiNM,paotuiTel from TBWaimaiList").ItemArray));
        }
    
        [Fact]
        public void AReturnedDishLeavesTheBillAndGoesBackIntoStock()
        {
            Setup();
            string bill = Order("A1", "↕101↓2↓0↓↕102↓1↓0↓");
            MainT main = Floor();
            List<string> slips = null;
            // slips is assigned inside the action, since the order window opens and blocks within
            // the touch.
            Assert.Empty(Steps(() => slips = Ui.Slips(() => Touch(main, "A1")), f =>
            {
                Assert.IsType<AddConsumST>(f);
                DataGridView lines = Ui.Get<DataGridView>(f, "gvOld");
                // Row 0 is the 宫保鸡丁 line of two portions. Returning it adds a reversal line, three
                // rows in all.
                lines.Rows[0].Selected = true;
                Click(f, "btnBack_Click");
                Assert.Equal(3, lines.Rows.Count);
                // Neither the returned line nor its reversal can be returned again.
                lines.Rows[0].Selected = true;
                Click(f, "btnBack_Click");
                lines.Rows[2].Selected = true;
                Click(f, "btnBack_Click");
                Assert.Equal(3, lines.Rows.Count);
                // Only 米饭 is left to pay: 58 − 56 = 2.
                Assert.Equal("消费金额：2", Ui.Get<Label>(f, "lbAmount").Text);
                // btnCheckOut opens CheckOutST from the order window, and the next step pays it.
                Click(f, "btnCheckOut_Click");
            }, f =>
            {
                Assert.IsType<CheckOutST>(f);
                Ui.Call(f, "CheckOutST_Activated", null, EventArgs.Empty);
                Assert.Equal("2.0", Ui.Get<Control>(f, "txtPriceY").Text);
                Set(f, "txtPriceF", "2");
                Click(f, "btnOK_Click");
            }));
            // A return slip lists the two returned 宫保鸡丁.
            Assert.Contains(slips, t => t.Contains("退菜单 (A1)") && t.Contains("宫保鸡丁<退单>  2/盘"));
            // The return restores stock: 18 + 2 = 20.
            Assert.Equal(20m, Dec("select Stock from TBPlaceGoods where MenuID=101"));
            Assert.Equal("1|2|2", string.Join("|", Row("select IsSettle,ConsumPrice,SumShould from TBCheckIn where InputID='" + bill + "'").ItemArray.Select(v => Convert.ToDecimal(v).ToString("0"))));
            // The closed lines sum to 2, the reversal line cancelling the returned one.
            Assert.Equal(2m, Dec("select sum(SPrice*Counts*CountFlag) from TBEndConsumList where InputID='" + bill + "'"));
        }
    
        [Fact]
        public void QuickSaleCheckoutsTakeTheSchemeDiscountOrGoFree()
        {
            Setup();
            // Scheme 1 covers class 3 but is not the default, and 米饭 is made non-discountable
            // below, as in the checkout discount test.
            Sql("insert into TBDiscountType (DiscountID,DiscountName0,DiscountName1,DiscountValue,DiscountFlag,OrderID,IsDefault,UseYn) values (1,'八折','八折',0.8,0,1,0,0)");
            Sql("insert into TBDiscountRange (DiscountID,ClassID,DiscountValue) values (1,3,0.8)");
            Sql("update TBMenuList set IsDiscount=0 where MenuID=102");
            MainT main = Floor();
            // Pay first (CheckOutBT): 八折 on the 56 of 宫保鸡丁 only.
            Assert.Empty(Steps(() => Touch(main, "M1"),
                f =>
                {
                    Type(f, "101", "2");
                    Type(f, "102", "1");
                    Click(f, "btnCardAdd_Click");
                    f.Close();
                },
                f =>
                {
                    Ui.Call(f, "CheckOutBT_Activated", null, EventArgs.Empty);
                    Click(f, "lbUser_Click");
                    // Only the 56 of 宫保鸡丁 is discounted: 56 × 0.2 = 11.2 off, and 58 − 11.2 = 46.8
                    // due.
                    Assert.Equal("11.2|46.8", Ui.Get<Control>(f, "txtSale").Text + "|" + Ui.Get<Control>(f, "txtPriceY").Text);
                    Set(f, "txtPriceF", "46.8");
                    Click(f, "btnOK_Click");
                },
                f => Choose(f, "八折")));
            DataRow row = Row("select * from TBCheckIn");
            // SumShould keeps the undiscounted 58.
            Assert.Equal("58|11.2|1|46.8", string.Join("|", Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["CardDisCount"]), row["DisCountType"], Convert.ToDecimal(row["ReceivedCash"])));

            // Pay later (CheckOutAT): the bill goes free with a memo.
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values ('M2','M2','M2',1,2,1,'','',0,0,4,'')");
            // M2, a second quick-sale table, is added for the pay-later half, and IsDirectly is
            // switched on for it.
            Sql("update TBSystemConfig set IsDirectly=1");
            new GlovalFunction().SetSystemConfig();
            // Reloaded so that M2's button exists.
            main.LoadFloor();
            Assert.Equal(new[] { "请输入免单结账的备注信息！" }, Steps(() => Touch(main, "M2"),
                OrderAndOpenTheBill,
                f =>
                {
                    Ui.Call(f, "CheckOutAT_Activated", null, EventArgs.Empty);
                    Click(f, "btnMian_Click");
                    Set(f, "txtMemo", "老板请客");
                    Click(f, "btnMian_Click");
                }));
            row = Row("select * from TBCheckIn where TableID='M2'");
            // The free quick-sale bill is IsSettle 2 with SettleType 2, 56 due, no cash and the
            // memo.
            Assert.Equal("2|2|56|0|老板请客", string.Join("|", row["IsSettle"], row["SettleType"], Convert.ToDecimal(row["SumShould"]), Convert.ToDecimal(row["ReceivedCash"]), row["Memos"]));
        }

        [Fact]
        public void ClearingAPaidSeveralBillsTableFreesItAndClosesItsBills()
        {
            Setup();
            MainT main = Floor();
            Assert.Empty(Steps(() => Touch(main, "M1"),
                f =>
                {
                    Type(f, "101", "2");
                    Type(f, "102", "1");
                    Click(f, "btnCardAdd_Click");
                    f.Close();
                },
                f =>
                {
                    Ui.Call(f, "CheckOutBT_Activated", null, EventArgs.Empty);
                    Set(f, "txtPriceF", "58");
                    Click(f, "btnOK_Click");
                }));
            // After paying first, M1 is in use with Amount 58 and Deposit −58.
            Assert.Equal("2|58|-58", string.Join("|", Row("select TableState,Amount,Deposit from TBTableList where TableID='M1'").ItemArray.Select(Convert.ToString)));
            // A table with a bill still open is not cleared.
            Order("A1", "↕101↓1↓0↓");
            main.LoadFloor();
            // No window opens here, so the menu call is made directly, and its refusal is the one
            // message.
            Assert.Equal(new[] { "此餐台还有未结账单，不能清台！" }, Ui.Answering(() => Menu(main, "A1", "lb7")));
            Assert.Equal(2L, Scalar("select TableState from TBTableList where TableID='A1'"));

            // Picked on the floor, M1 shows its paid bill beside it until 餐台清台 frees it.
            Button cb = (Button)Ui.Get<FlowLayoutPanel>(main, "lpTable").Controls["M1"];
            Ui.Call(main, "tableButton_MouseUp", cb, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            // The details show 先付款, the 58 and two lines in dgvList.
            Assert.Equal("先付款|58.0|2", Ui.Get<Label>(main, "txtOpenType").Text + "|" + Ui.Get<Label>(main, "txtAmount").Text + "|" + Ui.Get<DataGridView>(main, "dgvList").Rows.Count);
            Ui.Call(main, "lb_Click", Ui.Get<Label>(main, "lb7"), EventArgs.Empty);
            Assert.Equal("1||0|0", string.Join("|", Row("select TableState,InputID,Amount,Deposit from TBTableList where TableID='M1'").ItemArray.Select(Convert.ToString)));
            // Clearing closes the bill (IsSettle 1) and moves its two lines to TBEndConsumList.
            Assert.Equal("1|0|2", Scalar("select IsSettle from TBCheckIn where TableID='M1'") + "|" + Scalar("select count(*) from TBConsumList where InputID in (select InputID from TBCheckIn where TableID='M1')") + "|" + Scalar("select count(*) from TBEndConsumList"));
            Assert.Equal("0.0|0", Ui.Get<Label>(main, "txtAmount").Text + "|" + Ui.Get<DataGridView>(main, "dgvList").Rows.Count);
            // The button's colour returns to white.
            Assert.Equal(System.Drawing.Color.White, cb.BackColor);
        }

        [Fact]
        public void TouchOrderingRefusesASoldOutDish()
        {
            Setup();
            // 宫保鸡丁 is marked sold out before any ordering.
            Sql("update TBPlaceGoods set IsSale=1 where MenuID=101");
            // A1 is opened with one 米饭, so touching it goes straight to AddConsumST.
            Order("A1", "↕102↓1↓0↓");
            MainT main = Floor();
            Assert.Equal(new[] { "因此产品已沽清，暂停销售！" }, Steps(() => Touch(main, "A1"), f =>
            {
                Assert.IsType<AddConsumST>(f);
                // Row 0 (宫保鸡丁) is refused with the message, and row 1 (米饭) is added as the one new
                // row.
                Pick(f, 0, 1);
                Assert.Equal(1, Ui.Get<DataGridView>(f, "gvNew").Rows.Count);
                Click(f, "btnOK_Click");
            }));
            // No 宫保鸡丁 reaches the bill.
            Assert.Equal(0L, Scalar("select count(*) from TBConsumList where MenuID=101"));
        }

        [Fact]
        public void ARemarkOnATouchOrderReachesTheKitchenSlip()
        {
            Setup();
            // Remark 少辣, type 0, is the entry that AddMemoS lists.
            Sql("insert into TBRemark (RemarkType,RemarkName0,RemarkName1,QueryID) values (0,'少辣','少辣','SL')");
            // A1 already has a bill, so the touch opens AddConsumST directly.
            Order("A1", "↕102↓1↓0↓");
            MainT main = Floor();
            List<string> slips = Ui.Slips(() => Assert.Empty(Steps(() => Touch(main, "A1"),
                f =>
                {
                    Pick(f, 0);
                    Ui.Get<DataGridView>(f, "gvNew").Rows[0].Selected = true;
                    // btnMemo opens AddMemoS for the selected new line. The click returns only
                    // after the next step picks the remark, and btnOK then saves the order.
                    Click(f, "btnMemo_Click");
                    Click(f, "btnOK_Click");
                },
                f =>
                {
                    Assert.IsType<AddMemoS>(f);
                    ComboBox memo = Ui.Get<ComboBox>(f, "cmbMemo");
                    memo.SelectedIndex = memo.FindStringExact("少辣");
                    Click(f, "btnMemo_Click");
                })));
            // Exactly one order slip for A1 is expected, and it carries the remark after the dish
            // and count.
            Assert.Contains("宫保鸡丁  1/盘  少辣", Assert.Single(slips, t => t.Contains("点菜单 (A1)")));
        }
    }
}
