using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.IXVELIN.Menbers;
using TortaVo.RENRONIX.OBRILIO;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>Members (back-office group 02) and the member cloud server stand-in stubs/member_server.py.</summary>
    public class MemberTests
    {
        /// <summary>
        /// Each helper below reads the single value a query yields. Amount and Point look a member
        /// up by MenberID and convert the cell with Convert.ToDecimal, so asserts compare decimals
        /// such as 120m.
        /// </summary>
        static object Scalar(string sql, params SQLiteParameter[] p) => SqlHelper.ExecuteScalar(CommandType.Text, sql, p);
        static decimal Amount(string id) => Convert.ToDecimal(Scalar("select Amount from TBMenberInfo where MenberID=@id", new SQLiteParameter("@id", id)));
        static decimal Point(string id) => Convert.ToDecimal(Scalar("select Point from TBMenberInfo where MenberID=@id", new SQLiteParameter("@id", id)));
        /// <summary>
        /// Count takes a count(*) query and returns a long, which is why asserts compare against 1L
        /// or 0L.
        /// </summary>
        static long Count(string sql) => Convert.ToInt64(Scalar(sql));
        /// <summary>
        /// Click hands the handler a null sender and EventArgs.Empty. Set writes Control.Text,
        /// which raises TextChanged as typing does, so forms that react to the text react here too.
        /// </summary>
        static void Click(Form f, string handler) => Ui.Call(f, handler, null, EventArgs.Empty);
        static void Set(Form f, string control, string text) => Ui.Get<Control>(f, control).Text = text;

        /// <summary>A member type (1: points 0.5, stored value) and members as MenberInfoS stores them.</summary>
        static void Members(params string[] idCardAmountPoint)
        {
            // The member type is inserted only while TBMenberType is empty, so repeated calls in
            // one test never add a second type. Members below are given MenberTypeID 1, a type
            // with IsPoint 0.5 and IsDeposit 1.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenberType (MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) select '金卡','金卡',0.5,0,0,1 where not exists (select 1 from TBMenberType)");
            foreach (string m in idCardAmountPoint)
            {
                // Each entry is "id,card,amount,point". For example, "10000001,C1,50,7" gives
                // MenberID 10000001, name 会员10000001, CardID and phone both C1, Amount 50, Point 7
                // and password 000000. With no entries, only the type is written.
                string[] v = m.Split(',');
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values (@id,@n,@n,@card,1,'000000','0','1990-01-01',@card,@p,@a,'0','00000000','N')",
                    new SQLiteParameter("@id", v[0]), new SQLiteParameter("@n", "会员" + v[0]), new SQLiteParameter("@card", v[1]), new SQLiteParameter("@a", v[2]), new SQLiteParameter("@p", v[3]));
            }
        }

        /// <summary>Runs the action while a timer does the user's part in the first T window (a modal one) that opens.</summary>
        internal static void When<T>(Action<T> user, Action action) where T : Form
        {
            // done makes user run once only, even though the timer keeps ticking until action
            // returns and the same form may still be open.
            bool done = false;
            // A Windows Forms timer ticks on the UI thread's message loop. It therefore fires
            // while action sits inside a modal dialog's loop, and user works the live dialog from
            // within that loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Only a visible T counts, so a form that exists but is not yet shown is
                    // picked up on a later tick. If no T appears while action runs, user is never
                    // called.
                    if (!done && f is T && f.Visible)
                    {
                        done = true;
                        user((T)f);
                        return;
                    }
                }
            };
            timer.Start();
            // The finally stops and disposes the timer even when action throws, so a leftover
            // timer cannot act on forms of a later test.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>Picks row index in the member picker (ComboItems) as a touch on it does.</summary>
        internal static void Pick(ComboItems f, int index)
        {
            // The click point is 5 pixels inside the top-left corner of the item's rectangle, so
            // it lies within row index. For example, index 1 lands on the second row.
            ListBox list = Ui.Get<ListBox>(f, "lstItems");
            System.Drawing.Rectangle r = list.GetItemRectangle(index);
            Ui.Call(f, "lstItems_MouseClick", list, new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 5, 0));
        }

        static Form Open(Form f)
        {
            // The form is shown non-modally, and the list Ui.Answering returns around Show must be
            // empty. The same form is returned so a test can write Form f = Open(...).
            Assert.Empty(Ui.Answering(() => f.Show()));
            return f;
        }

        [Fact]
        public void MemberTypeSavesWhatTheFormShows()
        {
            Ui.NewDb();
            Form f = Open(MainT.CreateMenuForm("Menbers.MenberTypeS"));
            ComboBox deposit = Ui.Get<ComboBox>(f, "cmbIsDeposit");
            // A new type starts with cmbIsDeposit on 否. Index 0 is 是, which is stored as IsDeposit
            // "1"; with no discount scheme chosen, IsDiscount is stored as "0".
            Assert.Equal("否", deposit.Text);
            Set(f, "txtName0", "金卡");
            Ui.Get<CheckBox>(f, "chkIsPoint").Checked = true;
            Ui.Get<NumericUpDown>(f, "txtIsPoint").Value = 0.5m;
            Set(f, "txtDefaultPoint", "10");
            deposit.SelectedIndex = 0;
            Assert.Equal("是", deposit.Text);
            // The save gives one entry. The name typed into txtName0 is then read back from
            // MenberTypeName1, so that column is filled from the same box.
            Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            DataTable t = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBMenberType");
            Assert.Equal("金卡", t.Rows[0]["MenberTypeName1"]);
            Assert.Equal(0.5m, Convert.ToDecimal(t.Rows[0]["IsPoint"]));
            Assert.Equal(10m, Convert.ToDecimal(t.Rows[0]["DefaultPoint"]));
            Assert.Equal("1", t.Rows[0]["IsDeposit"].ToString());
            Assert.Equal("0", t.Rows[0]["IsDiscount"].ToString());

            // Points on with a ratio of 0, or no kind chosen at all, is refused.
            Ui.Get<CheckBox>(f, "chkIsPoint").Checked = false;
            // Unchecking and checking again comes just before a save whose one entry is a refusal,
            // as the unchanged count below shows.
            Ui.Get<CheckBox>(f, "chkIsPoint").Checked = true;
            Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            Ui.Get<CheckBox>(f, "chkIsPoint").Checked = false;
            // Index 1 puts deposit back to 否 while points stay unchecked, so no kind of card is
            // chosen.
            deposit.SelectedIndex = 1;
            Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            // A single row shows that both refused saves wrote nothing and that the first save was
            // not stored twice.
            Assert.Equal(1L, Count("select count(*) from TBMenberType"));
            f.Close();
        }

        [Fact]
        public void MemberTypeEditKeepsItsDiscountScheme()
        {
            Ui.NewDb();
            // Two discount schemes with ids 1 and 2, so the type can refer to scheme 2 rather than
            // the first one listed.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBDiscountType (DiscountID,DiscountName0,DiscountName1,DiscountValue,DiscountFlag,OrderID,IsDefault,UseYn) values (1,'九折','九折',0.9,0,1,0,0),(2,'八折','八折',0.8,0,2,0,0)");
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenberType (MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values ('银卡','银卡',0,1,2,0)");
            // MenberTypeS("1") opens the type just inserted for editing. Saving it unchanged must
            // leave IsDiscount at 2.
            Form f = Open(new MenberTypeS("1"));
            Assert.Equal(new[] { "会员类型信息保存成功！" }, Ui.Answering(() => Click(f, "btnSave_Click")));
            Assert.Equal("2", Scalar("select IsDiscount from TBMenberType").ToString());

            // A new type saved with points left off is not a points card.
            f = Open(new MenberTypeS(""));
            Set(f, "txtName0", "储值卡");
            Ui.Get<ComboBox>(f, "cmbIsDeposit").SelectedIndex = 0;
            // Index 0 makes it a stored-value type, so the save passes even with points unchecked,
            // and IsPoint is stored as 0.
            Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            Assert.Equal(0m, Convert.ToDecimal(Scalar("select IsPoint from TBMenberType where MenberTypeName0='储值卡'")));
            f.Close();
        }

        [Fact]
        public void MemberRecordIsRegisteredOffline()
        {
            Ui.NewDb();
            // PING_YN "0" sends registration down the offline path; the server test switches it to
            // "1".
            ParamInfo.PING_YN = "0";
            Members();
            Form f = Open(MainT.CreateMenuForm("Menbers.MenberInfoS"));
            // With only the type seeded, the first proposed MenberID is 10000001. After a save,
            // the form proposes 10000002.
            Assert.Equal("10000001", Ui.Get<Label>(f, "txtMenberID").Text);
            Set(f, "txtName0", "张三");
            Set(f, "txtphone", "13800000001");
            // Typing the phone copies it into txtCardID, so the card number defaults to the phone
            // number.
            Assert.Equal("13800000001", Ui.Get<TextBox>(f, "txtCardID").Text);
            // The "network down" notice, then the saved message; the form is ready for the next member.
            Assert.Equal(2, Ui.Answering(() => Click(f, "btnSave_Click")).Count);
            Assert.Equal("10000002", Ui.Get<Label>(f, "txtMenberID").Text);
            DataTable m = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBMenberInfo");
            // The columns in order are name, card (the phone), default password 000000, Point 0,
            // Amount 0, States N and sid 0, since no server assigned an id.
            Assert.Equal("张三|13800000001|000000|0|0|N|0", string.Join("|", m.Rows[0]["MenberName0"], m.Rows[0]["CardID"], m.Rows[0]["PassWord"], m.Rows[0]["Point"], m.Rows[0]["Amount"], m.Rows[0]["States"], m.Rows[0]["sid"]));

            // A phone is required (after the notice again: each new member is checked anew).
            Set(f, "txtName0", "李四");
            Set(f, "txtCardID", "C2");
            // Two entries again but still one row, so the member without a phone was not stored.
            Assert.Equal(2, Ui.Answering(() => Click(f, "btnSave_Click")).Count);
            Assert.Equal(1L, Count("select count(*) from TBMenberInfo"));
            f.Close();
        }

        [Fact]
        public void CardDepositAndWithdrawalFromTheMenu()
        {
            Ui.NewDb();
            ParamInfo.PING_YN = "0";
            // Two members, so the picker has a second row to choose.
            Members("10000001,C1,0,0", "10000002,C2,0,0");
            Form f = null;
            // The member picker opens while CreateMenuForm runs, so When picks row 1 (member
            // 10000002) from the timer, and f is assigned once the call returns.
            When<ComboItems>(p => Pick(p, 1), () => f = MainT.CreateMenuForm("Menbers.CardMoneyS"));
            Ui.Answering(() => f.Show());
            Assert.Equal("10000002", Ui.Get<Label>(f, "txtMenberID").Text);
            // A deposit of 100 with 20 of service credit gives Amount 0 + 100 + 20 = 120 and a
            // Flag 1 row whose AmountBalance is that 120.
            Set(f, "txtAmount", "100");
            Set(f, "txtService", "20");
            Ui.Answering(() => Click(f, "btnSave_Click"));
            Assert.Equal(120m, Amount("10000002"));
            Assert.Equal("1|100|20|120", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select Flag,AmountInOut,AmountService,AmountBalance from TBCardBusiness").Rows[0].ItemArray));

            f = Open(new CardMoneyS("10000002"));
            // ddlFlag index 1 is a withdrawal, booked below as Flag 2, and it asks for the
            // member's password.
            Ui.Get<ComboBox>(f, "ddlFlag").SelectedIndex = 1;
            Set(f, "txtAmount", "30.5");
            Set(f, "txtPassWord", "123456");
            // 123456 does not match 000000, so there is one refusal.
            Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            Set(f, "txtPassWord", "000000");
            Set(f, "txtAmount", "120.01");
            // 120.01 is more than the 120 balance, so it is refused even with the right password,
            // and Amount stays 120.
            Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            Assert.Equal(120m, Amount("10000002"));
            Set(f, "txtAmount", "30.5");
            Ui.Answering(() => Click(f, "btnSave_Click"));
            // 120 − 30.5 = 89.5. The count of 2 rows shows that the refused attempts booked
            // nothing.
            Assert.Equal(89.5m, Amount("10000002"));
            Assert.Equal(2L, Count("select count(*) from TBCardBusiness where MenberID='10000002'"));
            Assert.Equal(89.5m, Convert.ToDecimal(Scalar("select AmountBalance from TBCardBusiness where Flag=2")));
        }

        [Fact]
        public void CardChangeMovesTheMemberToANewCard()
        {
            Ui.NewDb();
            // Member 10000001 holds Amount 50 and Point 7, which must follow it to the new card.
            // C2 is already held by 10000002.
            Members("10000001,C1,50,7", "10000002,C2,0,0");
            Form list = Open(MainT.CreateMenuForm("Menbers.CardChangeM"));
            DataGridView members = Ui.Get<DataGridView>(list, "gvMenberInfo");
            Assert.Equal(2, members.Rows.Count);
            // The button opens CardChangeS for the current member; a card in use is refused.
            string oldCard = null;
            int refused = 0;
            // btnNew_Click opens CardChangeS modally, so the dialog is worked from the timer and
            // its results are checked after the click returns.
            When<CardChangeS>(f =>
            {
                oldCard = Ui.Get<Control>(f, "txtCardID0").Text;
                Set(f, "txtCardID1", "C2");
                // C2 belongs to another member, so the save gives one entry and changes nothing.
                // C9 is free and is then saved.
                refused = Ui.Answering(() => Click(f, "btnSave_Click")).Count;
                Set(f, "txtCardID1", "C9");
                Ui.Answering(() => Click(f, "btnSave_Click"));
            }, () => Click(list, "btnNew_Click"));
            Assert.Equal("C1", oldCard);
            Assert.Equal(1, refused);
            Assert.Equal("C9", Scalar("select CardID from TBMenberInfo where MenberID='10000001'"));
            // The Flag 8 row keeps the old and new card and the balances carried over, 50 and 7.
            // gvChange then lists that one change.
            Assert.Equal("C1|C9|50|7", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select CardID,NewCardID,AmountBalance,PointBalance from TBCardBusiness where Flag=8").Rows[0].ItemArray));
            Assert.Equal(1, Ui.Get<DataGridView>(list, "gvChange").Rows.Count);
            list.Close();
        }

        [Fact]
        public void BalanceTransferBetweenStoredValueCards()
        {
            Ui.NewDb();
            // The sender C1 holds 100 and the receiver C2 holds 5.
            Members("10000001,C1,100,0", "10000002,C2,5,0");
            Form f = null;
            // Row 0 of the picker is 10000001, the sender.
            When<ComboItems>(p => Pick(p, 0), () => f = MainT.CreateMenuForm("Menbers.ChangeMoneyS"));
            Ui.Answering(() => f.Show());
            Set(f, "txtPassWord", "1");
            // A wrong password gives one entry and leaves btnSave disabled. The right one fills
            // txtAmount with the balance, 100.
            Assert.Single(Ui.Answering(() => Click(f, "btnPassWord_Click")));
            Assert.False(Ui.Get<Control>(f, "btnSave").Enabled);
            Set(f, "txtPassWord", "000000");
            Click(f, "btnPassWord_Click");
            Assert.Equal("100", Ui.Get<Control>(f, "txtAmount").Text);

            // Same card, unknown card, more than the balance: each refused.
            foreach (string[] wrong in new[] { new[] { "C1", "10" }, new[] { "C7", "10" }, new[] { "C2", "100.01" } })
            {
                Set(f, "txtInCardID", wrong[0]);
                Set(f, "txtInAmount", wrong[1]);
                Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            }
            // None of the three refusals booked a TBCardBusiness row.
            Assert.Equal(0L, Count("select count(*) from TBCardBusiness"));

            Set(f, "txtInCardID", "C2");
            Set(f, "txtInAmount", "40.25");
            Ui.Answering(() => Click(f, "btnSave_Click"));
            // 100 − 40.25 = 59.75 for the sender and 5 + 40.25 = 45.25 for the receiver.
            Assert.Equal(59.75m, Amount("10000001"));
            Assert.Equal(45.25m, Amount("10000002"));
            // A transfer books a pair of rows: Flag 6 on the sender and Flag 7 on the receiver.
            // Each names the other member in MenberIDMobile and holds the amount moved and its own
            // new balance.
            Assert.Equal("6|10000002|40.25|59.75", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select Flag,MenberIDMobile,AmountMobile,AmountBalance from TBCardBusiness where MenberID='10000001'").Rows[0].ItemArray));
            Assert.Equal("7|10000001|40.25|45.25", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select Flag,MenberIDMobile,AmountMobile,AmountBalance from TBCardBusiness where MenberID='10000002'").Rows[0].ItemArray));

            // A card number typed with a trailing space still adds to the receiver's balance.
            Set(f, "txtPassWord", "000000");
            // The password is entered and checked again before the next transfer.
            Click(f, "btnPassWord_Click");
            Set(f, "txtInCardID", "C2 ");
            Set(f, "txtInAmount", "10");
            Ui.Answering(() => Click(f, "btnSave_Click"));
            // 59.75 − 10 = 49.75 and 45.25 + 10 = 55.25.
            Assert.Equal(49.75m, Amount("10000001"));
            Assert.Equal(55.25m, Amount("10000002"));
            f.Close();
        }

        [Fact]
        public void PointsGiftAndRedemption()
        {
            Ui.NewDb();
            ParamInfo.PING_YN = "0";
            // Card C1 starts with 5 points and password 000000.
            Members("10000001,C1,0,5");
            Form f = Open(MainT.CreateMenuForm("Menbers.GetPointM"));
            // btnNewPoint_Click opens GetPointS modally. The goods saved there (3 points each,
            // MaxNum 2) becomes the one row of gvPointGoods.
            When<GetPointS>(g =>
            {
                Set(g, "txtName0", "可乐");
                Set(g, "txtPoint", "3");
                Set(g, "txtMaxNum", "2");
                Ui.Answering(() => Click(g, "btnSave_Click"));
                g.Close();
            }, () => Click(f, "btnNewPoint_Click"));
            Assert.Equal(1, Ui.Get<DataGridView>(f, "gvPointGoods").Rows.Count);

            Set(f, "txtID", "C1");
            Set(f, "txtPW", "000000");
            // The card number and password find the member, and lbPoint1 shows its 5 points.
            Click(f, "btnFind_Click");
            Assert.Equal("5", Ui.Get<Label>(f, "lbPoint1").Text);
            Set(f, "txtPoint", "10");
            // Giving 10 points: 5 + 10 = 15.
            Ui.Answering(() => Click(f, "btnAddPoint_Click"));
            Assert.Equal(15m, Point("10000001"));

            // Two of the goods (3 points each); a third goes past MaxNum and is refused.
            Assert.Single(Ui.Answering(() => { for (int i = 0; i < 3; i++) Click(f, "btnAdd_Click"); }));
            Ui.Answering(() => Click(f, "btnSave_Click"));
            // 15 − 2 × 3 = 9.
            Assert.Equal(9m, Point("10000001"));
            // GoodsID<>'0' leaves out Flag 4 rows without goods. The redemption row holds goods 1,
            // 2 pieces, 6 points taken and a balance of 9; gvPoint2 lists two rows.
            Assert.Equal("1|2|6|9", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select GoodsID,GoodsNum,MinusPoint,PointBalance from TBCardBusiness where Flag=4 and GoodsID<>'0'").Rows[0].ItemArray));
            Assert.Equal(2, Ui.Get<DataGridView>(f, "gvPoint2").Rows.Count);

            // More points than the card holds is refused.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update TBMenberInfo set Point=5");
            Ui.Answering(() => { Click(f, "btnAdd_Click"); Click(f, "btnAdd_Click"); });
            Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
            Assert.Equal(5m, Point("10000001"));

            // A wrong password finds no member.
            Set(f, "txtPW", "1");
            // After a failed find, lbName1's Tag is the empty string.
            Assert.Single(Ui.Answering(() => Click(f, "btnFind_Click")));
            Assert.Equal("", Ui.Get<Label>(f, "lbName1").Tag);
            f.Close();
        }

        [Fact]
        public void MemberSpendingListsCardPaymentsInTheRangeWithTotals()
        {
            Ui.NewDb();
            // Rows are "card,flag,InputID,consum,money,point,date", and all but the last are dated
            // now.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            foreach (string r in new[] { "C1,3,IN1,88.5,88.5,0," + now, "C1,5,IN2,20,0,20," + now, "C2,3,IN3,7,7,0," + now, "C1,1,,100,0,0," + now, "C1,3,IN4,9,9,0,2000-01-01 10:00:00" })
            {
                string[] v = r.Split(',');
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBCardBusiness (MenberID,OrderID,CardID,ShopName,Flag,InputID,AmountConsum,AmountMoney,AmountPoint,InDate) values ('1','1',@c,'本店',@f,@i,@a,@m,@p,@d)",
                    new SQLiteParameter("@c", v[0]), new SQLiteParameter("@f", v[1]), new SQLiteParameter("@i", v[2]), new SQLiteParameter("@a", v[3]), new SQLiteParameter("@m", v[4]), new SQLiteParameter("@p", v[5]), new SQLiteParameter("@d", v[6]));
            }
            // Two lines for bill IN1: price 10 × count 3 with CountFlag 1, and 10 × 1 with
            // CountFlag −1 and BuyFlag 2.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBEndConsumList (InputID,OrderNo,ZPrice,Counts,CountFlag,BuyFlag) values ('IN1',1,10,3,1,1),('IN1',2,10,1,-1,2)");
            Form f = Open(MainT.CreateMenuForm("Menbers.MemberConsumM"));
            GridViewSummary grid = Ui.Get<GridViewSummary>(f, "gvMain");
            // Three rows at open: IN1, IN2 and IN3. The Flag 1 row of C1 and the row dated
            // 2000-01-01 are not listed.
            Assert.Equal(3, grid.Rows.Count);
            Set(f, "txtID", "C1");
            Click(f, "btnFind_Click");
            // Filtering on C1 leaves IN1 and IN2.
            Assert.Equal(2, grid.Rows.Count);
            DataGridView sum = null;
            // The totals grid is the other DataGridView whose top is at or below gvMain's bottom
            // and whose bottom is within 40 pixels of it.
            foreach (Control c in grid.Parent.Controls) if (c is DataGridView && c != grid && c.Bottom <= grid.Bottom + 40 && c.Top >= grid.Bottom) sum = (DataGridView)c;
            // Totals: 88.5 + 20 = 108.5 consumed, 88.5 + 0 = 88.5 paid in money, and 0 + 20 = 20
            // paid in points.
            Assert.Equal("108.5|88.5|20", string.Join("|", sum.Rows[0].Cells["AmountConsum"].Value, sum.Rows[0].Cells["AmountMoney"].Value, sum.Rows[0].Cells["AmountPoint"].Value));

            // Clicking a bill lists its lines: price x count, a returned line counts negative.
            foreach (DataGridViewRow r in grid.Rows) if (r.Cells["InputID"].Value.ToString() == "IN1") grid.CurrentCell = r.Cells["CardID"];
            Ui.Call(f, "gvMain_CellMouseClick", grid, new DataGridViewCellMouseEventArgs(0, grid.CurrentRow.Index, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            DataGridView lines = Ui.Get<DataGridView>(f, "gvConsum");
            // 10 × 3 × 1 = 30 and 10 × 1 × −1 = −10.
            Assert.Equal("30 点单|-10 退单", lines.Rows[0].Cells["Price"].Value + " " + lines.Rows[0].Cells["BuyFlagName"].Value + "|" + lines.Rows[1].Cells["Price"].Value + " " + lines.Rows[1].Cells["BuyFlagName"].Value);
            f.Close();
        }

        [Fact]
        public void QuickSalePaidFromTheStoredValueCardIsBookedAsCard()
        {
            Ui.NewDb();
            ParamInfo.PING_YN = "0";
            // SetSystemConfig is called before AddConsumS is built.
            new GlovalFunction().SetSystemConfig();
            Members("10000001,C1,100,0");
            // Menu class 3 and dish 101 at SPrice 28, so one dish costs 28.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'热菜','热菜',3,1,3,0)");
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) values (101,'宫保鸡丁','宫保鸡丁','GBJD',3,4,28,10,28,0,1,'','',1,'01',0,0,0,1,0,0,0,0,0,0,0,0)");
            AddConsumS sale = new AddConsumS();
            // The whole sale runs inside a single Ui.Answering whose result is not checked; only
            // the rows written afterwards are checked.
            Ui.Answering(() =>
            {
                sale.Show();
                Set(sale, "txtID", "101");
                Set(sale, "txtNum", "1");
                // Enter in txtNum adds one of dish 101 to the order.
                Ui.Call(sale, "txtNum_KeyDown", null, new KeyEventArgs(Keys.Enter));
                // Left, fed to ProcessCmdKey, opens the Member dialog, where card C1 is entered.
                // Space then opens CheckOut, where rdo2 is chosen before OK.
                When<Member>(m => { Set(m, "txtCard", "C1"); Click(m, "btnOK_Click"); }, () => Ui.Call(sale, "ProcessCmdKey", new Message(), Keys.Left));
                When<CheckOut>(pay => { Ui.Get<RadioButton>(pay, "rdo2").Checked = true; Click(pay, "btnOK_Click"); }, () => Ui.Call(sale, "ProcessCmdKey", new Message(), Keys.Space));
                sale.Close();
            });
            // 100 − 28 = 72.
            Assert.Equal(72m, Amount("10000001"));
            // What QueryMoneyM lists as cash and card, and MemberConsumM as paid by card.
            Assert.Equal("0|28", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select ReceivedCash,ReceivedCard from TBCheckIn").Rows[0].ItemArray.Select(v => Convert.ToDecimal(v).ToString("0"))));
            // The sale is booked as Flag 3 with AmountMoney 28, the same flag the card bills carry
            // in the spending test.
            Assert.Equal("3|28", string.Join("|", SqlHelper.ExecuteTables(CommandType.Text, "select Flag,AmountMoney from TBCardBusiness").Rows[0].ItemArray.Select(v => Convert.ToDecimal(v).ToString("0"))));
        }

        static string ServerCall(string call, string field, string value)
        {
            using (WebClient client = new WebClient())
            {
                // UploadValues posts the single field form-encoded to /Clients/<call> on port
                // 8090, and the reply bytes are read as UTF-8.
                return System.Text.Encoding.UTF8.GetString(client.UploadValues("http://127.0.0.1:8090/Clients/" + call, "POST", new NameValueCollection { { field, value } }));
            }
        }

        static bool Listening()
        {
            // A completed TCP connect means something listens on 8090. A failed one raises
            // SocketException, which is read as nothing there.
            try { using (new TcpClient("127.0.0.1", 8090)) return true; }
            catch (SocketException) { return false; }
        }

        /// <summary>
        /// CallerFilePath fills here with this source file's path at compile time. Two levels up
        /// from its folder is the folder that holds stubs/member_server.py.
        /// </summary>
        static string ServerScript([CallerFilePath] string here = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "stubs", "member_server.py"));

        [Fact]
        public void OnlineJobsKeepTheServerInStep()
        {
            Ui.NewDb();
            // A new JSON file per run, so the server starts with no data from an earlier run. It
            // is deleted in finally.
            string data = Path.Combine(Path.GetTempPath(), "members-" + Guid.NewGuid().ToString("N") + ".json");
            // MSW_IP is 127.0.0.1:8090: wait for a server left by another run to go, start ours there.
            for (int i = 0; i < 100 && Listening(); i++) System.Threading.Thread.Sleep(100);
            // The arguments are the script, the port and the data file, with both paths quoted so
            // that spaces in them survive.
            Process server = Process.Start(new ProcessStartInfo("python3", "\"" + ServerScript() + "\" 8090 \"" + data + "\"") { UseShellExecute = false });
            try
            {
                // The test waits up to 50 × 100 ms for the server to listen. If python3 exits
                // within 300 ms, the port was already taken and the assert fails with that
                // message.
                for (int i = 0; i < 50 && !Listening(); i++) System.Threading.Thread.Sleep(100);
                Assert.False(server.WaitForExit(300), "port 8090 is taken");
                Members();
                // Members() writes only the member type, and PING_YN "1" makes the forms call the
                // server.
                ParamInfo.PING_YN = "1";

                // Registration asks the server, which gives the member its id (sid).
                Form f = Open(MainT.CreateMenuForm("Menbers.MenberInfoS"));
                Set(f, "txtName0", "张三");
                Set(f, "txtphone", "13800000001");
                // Online there is no network notice, so the save gives one entry instead of two.
                Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
                f.Close();
                Assert.Equal("1", Scalar("select sid from TBMenberInfo where phone='13800000001'"));
                // The reply fields read name, password, points and amount, which are 0 and 0 for a
                // new member.
                Assert.Equal("张三|000000|0|0", ServerCall("GetUserInfo", "hp", "13800000001"));

                // Deposit, then points given and redeemed: the server holds the same totals.
                f = Open(new CardMoneyS("10000001"));
                Set(f, "txtAmount", "100");
                Set(f, "txtService", "20");
                Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
                Assert.Equal(120m, Amount("10000001"));
                // A goods row worth 3 points, used by the redemption below.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBGetPoint values ('1','可乐','可乐',3,5)");
                f = Open(new GetPointM());
                Set(f, "txtID", "13800000001");
                Set(f, "txtPW", "000000");
                Click(f, "btnFind_Click");
                Set(f, "txtPoint", "10");
                Ui.Answering(() => Click(f, "btnAddPoint_Click"));
                Click(f, "btnAdd_Click");
                Ui.Answering(() => Click(f, "btnSave_Click"));
                f.Close();
                // 0 + 10 − 3 = 7 points, and 100 + 20 = 120 in Amount. The server reports the same
                // 7 and 120.
                Assert.Equal(7m, Point("10000001"));
                Assert.Equal("张三|000000|7|120", ServerCall("GetUserInfo", "hp", "13800000001"));

                // A member the server does not know is refused and nothing is booked here.
                Members("10000009,C9,10,0");
                f = Open(new CardMoneyS("10000009"));
                Set(f, "txtAmount", "50");
                Assert.Single(Ui.Answering(() => Click(f, "btnSave_Click")));
                f.Close();
                // Amount stays 10 and no row is booked, so the local write depends on the server's
                // answer.
                Assert.Equal(10m, Amount("10000009"));
                Assert.Equal(0L, Count("select count(*) from TBCardBusiness where MenberID='10000009'"));
            }
            finally
            {
                // PING_YN goes back to "0" whatever the outcome, since the other tests run on the
                // offline path.
                ParamInfo.PING_YN = "0";
                if (!server.HasExited) server.Kill();
                // Killing the server and waiting up to 5 s frees port 8090 for the next run; the
                // wait loop at the start also allows for a slow exit.
                server.WaitForExit(5000);
                File.Delete(data);
            }
        }
    }
}
