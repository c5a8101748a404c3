/*
 * Drives the back-office forms end to end against the database that Ui.NewDb prepares, and every
 * test starts by calling it. Each test opens a form through Open so that its Load runs, fills
 * controls looked up by name with C, and runs button handlers by name with Click. It then reads
 * the stored rows back with Scalar or Count. Click returns the message boxes a handler raised. A
 * save meant to be refused is therefore asserted to raise exactly one box, and the missing field
 * is filled before the save is repeated. The forms are disposed by their using blocks before most
 * read-backs, and a record is reopened by building its form again with its key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.IXVELIN.BaseInfo;
using TortaVo.RENRONIX.IXVELIN.Systems;
using TortaVo.RENRONIX.OBRILIO;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>The back office: menu, floor, staff and settings, through the real forms and record.db.</summary>
    public class BackOfficeTests
    {
        /// <summary>
        /// Runs the SQL text with no parameters and returns the raw object. Concatenations built
        /// with || come back as strings, which is why most assertions compare one joined string
        /// such as "A1|A1,A2|窗边".
        /// </summary>
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);
        /// <summary>
        /// Convert.ToInt64 turns the count(*) result into a long, so the assertions compare against
        /// 0L or 1L rather than int.
        /// </summary>
        static long Count(string sql) => Convert.ToInt64(Scalar(sql));
        /// <summary>
        /// Looks up a control by its designer name through Ui.Get and casts it to T. A misspelt
        /// name or a wrong T fails inside Ui.Get, not at the assertion.
        /// </summary>
        static T C<T>(Form f, string name) => Ui.Get<T>(f, name);

        /// <summary>Shows the form (its Load runs) and answers the boxes Load opens.</summary>
        static T Open<T>(T f) where T : Form
        {
            // Assert.Empty fails the test if Load raises any box at all. The same form object is
            // returned so that it can head a using block.
            Assert.Empty(Ui.Answering(() => f.Show()));
            return f;
        }

        /// <summary>Runs a handler as its button would and returns the boxes it opened.</summary>
        static List<string> Click(Form f, string handler, DialogResult answer = DialogResult.OK)
            => Ui.Answering(() => Ui.Call(f, handler, null, EventArgs.Empty), answer);

        /// <summary>
        /// Inserts a plain dish straight into TBMenuList without going through GoodsS. MenuID also
        /// serves as QueryID, both names get the same text, ClassID is 3, UnitID is 1, IsCompo is
        /// 0, and SPrice, CPrice and MPrice all get the same value.
        /// </summary>
        static void Dish(string id, string name, string mprice)
        {
            // @n and @p each fill two or three columns, so a single parameter object is enough for
            // all of them.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,OrderID,IsSale,IsCompo,IsStock,useYn) values (@id,@n,@n,@id,3,1,@p,@p,@p,1,1,0,0,0)",
                new System.Data.SQLite.SQLiteParameter("@id", id), new System.Data.SQLite.SQLiteParameter("@n", name), new System.Data.SQLite.SQLiteParameter("@p", mprice));
        }

        /// <summary>
        /// Follows one staff member from a refused save through to the menu built from their
        /// rights.
        /// </summary>
        [Fact]
        public void StaffGetTheMenuItemsTheirRightsTick()
        {
            Ui.NewDb();
            using (UserS f = Open(new UserS("")))
            {
                // The two-character ID "01" is refused: one box is raised and no user other than
                // 0000 is written. The four-character "0101" is accepted below.
                C<TextBox>(f, "txtUserID").Text = "01";
                C<TextBox>(f, "txtName0").Text = "张三";
                Assert.Single(Click(f, "btnSave_Click"));
                Assert.Equal(0L, Count("select count(*) from TBUserInfo where UserID<>'0000'"));

                C<TextBox>(f, "txtUserID").Text = "0101";
                // These indexes read back on reopening as the values 1, 01 and 1.
                C<ComboBox>(f, "cmbSex").SelectedIndex = 1;
                C<ComboBox>(f, "cmbPlaceID").SelectedIndex = 2;
                C<ComboBox>(f, "cmbUseYN").SelectedIndex = 1;
                TreeView tv = C<TreeView>(f, "tvPower");
                // Find with searchAllChildren false searches only the first root's direct
                // children. The [0] throws if no node is keyed "010100".
                tv.Nodes[0].Nodes.Find("010100", false)[0].Checked = true;
                Click(f, "btnSave_Click");
            }
            Assert.Equal("张三", Scalar("select UserName0 from TBUserInfo where UserID='0101'"));
            // No password was entered, and the new user's stored password is "0000".
            Assert.Equal("0000", Scalar("select PassWord from TBUserInfo where UserID='0101'"));
            // group_concat joins every MenuTire row of the user, so the result "010100" proves
            // that exactly one right was stored.
            Assert.Equal("010100", Scalar("select group_concat(MenuTire) from TBUserPower where UserID='0101'"));

            using (UserS f = Open(new UserS("0101")))
            {
                Assert.True(C<TreeView>(f, "tvPower").Nodes[0].Nodes.Find("010100", false)[0].Checked);
                Assert.Equal("1|01|1", C<ComboBox>(f, "cmbSex").SelectedValue + "|" + C<ComboBox>(f, "cmbPlaceID").SelectedValue + "|" + C<ComboBox>(f, "cmbUseYN").SelectedValue);
                // A click on the unticked parent's label, not its box, leaves the children ticked.
                TreeView tv = C<TreeView>(f, "tvPower");
                // Scrolls the first root into view so that its Bounds are real client coordinates
                // for the simulated click.
                tv.TopNode = tv.Nodes[0];
                System.Drawing.Rectangle label = tv.Nodes[0].Bounds;
                // Two pixels right of the label's left edge and halfway down its height is a point
                // inside the text, not on the check box.
                MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, label.X + 2, label.Y + label.Height / 2, 0);
                // OnMouseDown and OnMouseUp are called directly through Ui.Call, so the click
                // needs no message loop or screen.
                Ui.Call(tv, "OnMouseDown", at);
                Ui.Call(tv, "OnMouseUp", at);
                Click(f, "btnSave_Click");
            }
            // The rights are still exactly "010100" after the label click and a second save.
            Assert.Equal("010100", Scalar("select group_concat(MenuTire) from TBUserPower where UserID='0101'"));
            // USER_ID is a static field, and FillMenu builds the menu for whichever user it names
            // at the time it is called.
            ParamInfo.USER_ID = "0101";
            MenuStrip menu = new MenuStrip();
            MainT.FillMenu(menu);
            // Flattens every top-level group into its drop-down items and compares their Tags. The
            // single item "BaseInfo.UserM" shows that the right 010100 yields that entry and
            // nothing else. A null Tag would throw.
            Assert.Equal(new[] { "BaseInfo.UserM" }, menu.Items.Cast<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.Cast<ToolStripItem>()).Select(i => i.Tag.ToString()));
        }

        [Fact]
        public void AreasAndTablesShowOnTheFloor()
        {
            Ui.NewDb();
            // Before any area is set up for this place, the floor is drawn empty.
            using (MainT main = new MainT())
            {
                // LoadFloor is called without showing MainT. With no area set up, the count shown
                // in txtAll is "0".
                main.LoadFloor();
                Assert.Equal("0", C<Control>(main, "txtAll").Text);
            }
            using (AreaS f = Open(new AreaS("")))
            {
                C<TextBox>(f, "txtName0").Text = "大厅";
                // An area saved with no place ticked is refused, and TBTableArea stays empty.
                Assert.Single(Click(f, "btnSave_Click"));
                Assert.Equal(0L, Count("select count(*) from TBTableArea"));
                // Ticking the first entry of the list is what stores PlaceID "01", as the
                // assertion below reads.
                C<CheckedListBox>(f, "cmbPlace").SetItemChecked(0, true);
                Click(f, "btnSave_Click");
            }
            // MainT keeps the areas whose PlaceID list holds ParamInfo.PLACE_ID.
            Assert.Equal("01", Scalar("select PlaceID from TBTableArea where AreaName0='大厅'"));

            using (TableS f = Open(new TableS("")))
            {
                // A table with no ID is refused. Its area is not set by the test, so it is taken
                // from the form's defaults.
                Assert.Single(Click(f, "btnSave_Click"));
                C<TextBox>(f, "txtID").Text = "A1";
                Click(f, "btnSave_Click");
            }
            using (TableS f = Open(new TableS("A1")))
            {
                // The new table is in area 1, the only area there is. The combo's SelectedValue is
                // a long, hence 1L.
                Assert.Equal(1L, C<ComboBox>(f, "cmbArea").SelectedValue);
                C<TextBox>(f, "txtName0").Text = "窗边";
                Click(f, "btnSave_Click");
            }
            // The saved table also has TableState 1.
            Assert.Equal("窗边|1|1", Scalar("select TableName0||'|'||AreaID||'|'||TableState from TBTableList where TableID='A1'"));

            using (MainT main = new MainT())
            {
                main.LoadFloor();
                // The floor panel holds one child control for each shown table, named by its
                // TableID.
                Assert.Equal(new[] { "A1" }, C<FlowLayoutPanel>(main, "lpTable").Controls.Cast<Control>().Select(c => c.Name));
            }

            // A stored counter that is no longer a front counter is passed over when the area is reopened.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update TBTableArea set PlaceID='02,01'");
            using (AreaS f = Open(new AreaS("1")))
            {
                // With PlaceID '02,01' stored, only index 0 comes back checked.
                Assert.Equal(new[] { 0 }, C<CheckedListBox>(f, "cmbPlace").CheckedIndices.Cast<int>());
            }
        }

        [Fact]
        public void DepartmentKeepsItsPrinterAndDelivery()
        {
            Ui.NewDb();
            using (PrintM f = Open(new PrintM()))
            {
                // A printer with no name is refused. The editable text of cmbName then supplies
                // the name.
                Assert.Single(Click(f, "btnSave_Click"));
                C<ComboBox>(f, "cmbName").Text = "厨房打印机";
                Click(f, "btnSave_Click");
            }
            using (DeliveryM f = Open(new DeliveryM()))
            {
                C<TextBox>(f, "txtName0").Text = "传菜一";
                // The delivery refers to the printer by its name text.
                C<ComboBox>(f, "cmbPrints").Text = "厨房打印机";
                Click(f, "btnSave_Click");
            }
            using (PlaceS f = Open(new PlaceS("")))
            {
                // A department with no ID or name is refused.
                Assert.Single(Click(f, "btnSave_Click"));
                C<TextBox>(f, "txtID").Text = "02";
                C<TextBox>(f, "txtName0").Text = "厨房";
                // Not a counter: the lists then offer every printer and delivery.
                foreach (var (list, text) in new[] { ("cmbFront", "否"), ("cmbStock", "否"), ("cmbConsume", "是") })
                    C<ComboBox>(f, list).SelectedIndex = C<ComboBox>(f, list).FindStringExact(text);
                // Index 1 in both lists gives the stored values 厨房打印机 for Print0 and 1 for
                // DeliveryID, as read back below.
                C<ComboBox>(f, "cmbPrint0").SelectedIndex = 1;
                C<ComboBox>(f, "cmbPrint1").SelectedIndex = 1;
                Click(f, "btnSave_Click");
            }
            // The department is stored as not a counter, not stock, but consumed (0, 0, 1),
            // together with its printer and delivery.
            Assert.Equal("0|0|1|厨房打印机|1", Scalar("select IsFront||'|'||IsStock||'|'||IsConsume||'|'||Print0||'|'||DeliveryID from TBPlace where PlaceID='02'"));

            // Reopened and saved unchanged, the department keeps its printer and delivery.
            using (PlaceS f = Open(new PlaceS("02")))
            {
                // Reopening shows the stored printer, so a save that changes only the name leaves
                // Print0 and DeliveryID as they were.
                Assert.Equal("厨房打印机", C<ComboBox>(f, "cmbPrint0").Text);
                C<TextBox>(f, "txtName0").Text = "热菜厨房";
                Click(f, "btnSave_Click");
            }
            Assert.Equal("热菜厨房|厨房打印机|1", Scalar("select PlaceName0||'|'||Print0||'|'||DeliveryID from TBPlace where PlaceID='02'"));
        }

        [Fact]
        public void ServiceBellsAreAddedChangedAndDeleted()
        {
            Ui.NewDb();
            using (RingS f = Open(new RingS("")))
            {
                // A bell with no name is refused. The first saved bell gets RingID 1, which the
                // next form opens.
                Assert.Single(Click(f, "btnSave_Click"));
                C<TextBox>(f, "txtName0").Text = "一号铃";
                Click(f, "btnSave_Click");
            }
            using (RingS f = Open(new RingS("1")))
            {
                Assert.Equal("一号铃", C<TextBox>(f, "txtName0").Text);
                C<TextBox>(f, "txtName0").Text = "大厅铃";
                Click(f, "btnSave_Click");
            }
            // The rename is stored under the same RingID, not as a new row.
            Assert.Equal("大厅铃", Scalar("select RingName0 from TBServiceRing where RingID='1'"));
            using (RingM f = Open(new RingM()))
            {
                // Answering Yes to every box, the delete raises two of them. The count read
                // afterwards shows that the only bell was removed.
                Assert.Equal(2, Click(f, "btnDel_Click", DialogResult.Yes).Count);
            }
            Assert.Equal(0L, Count("select count(*) from TBServiceRing"));
        }

        [Fact]
        public void RemarksAreAddedAndChanged()
        {
            Ui.NewDb();
            // MoreS(0) opens an empty remark; MoreS(1) below opens RemarkID 1.
            using (MoreS f = Open(new MoreS(0)))
            {
                // A remark with no name is refused.
                Assert.Single(Click(f, "btnSave_Click"));
                C<TextBox>(f, "txtName0").Text = "少辣";
                Click(f, "btnSave_Click");
            }
            using (MoreS f = Open(new MoreS(1)))
            {
                Assert.Equal("少辣", C<TextBox>(f, "txtName0").Text);
                C<TextBox>(f, "txtName0").Text = "上错菜";
                // SelectedValue is set as the string "1", and the save stores RemarkType 1.
                C<ComboBox>(f, "cmbRemarkType").SelectedValue = "1";
                Click(f, "btnSave_Click");
            }
            Assert.Equal("1|上错菜", Scalar("select RemarkType||'|'||RemarkName0 from TBRemark where RemarkID=1"));

            // A second remark of type 0 is added with the old name, so that a type-0 and a type-1
            // remark both exist.
            using (MoreS f = Open(new MoreS(0)))
            {
                C<TextBox>(f, "txtName0").Text = "少辣";
                Click(f, "btnSave_Click");
            }
            // The dish editor's remarks button offers the dish remarks (type 0) to pick (AddMoreS).
            using (GoodsS goods = Open(new GoodsS("", "")))
            {
                List<string> offered = null;
                // The picker is read from a timer tick rather than after PerformClick. That way it
                // is caught while it is open, even if the button shows it modally and returns only
                // when it closes.
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is AddMoreS)
                        {
                            // Stops the timer before reading, so that a later tick cannot touch a
                            // form that is being closed.
                            timer.Stop();
                            CheckedListBox list = C<CheckedListBox>(f, "chkMore");
                            // GetItemText gives each item's shown text, whatever type of object
                            // the list holds.
                            offered = list.Items.Cast<object>().Select(list.GetItemText).ToList();
                            // Closing the picker lets PerformClick return. If no AddMoreS ever
                            // appears, offered stays null and the assertion fails.
                            f.Close();
                            return;
                        }
                    }
                };
                timer.Start();
                C<Button>(goods, "btnRemark").PerformClick();
                timer.Dispose();
                // Only the type-0 remark is offered, not the type-1 remark 上错菜.
                Assert.Equal(new[] { "少辣" }, offered);
            }
        }

        [Fact]
        public void TerminalsOpenFromTheMenuAndKeepTheirAddress()
        {
            Ui.NewDb();
            // Adds table A1 directly so that the terminal form has a table to offer.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,OrderID) values ('A1','A1','A1',1,1,1,1)");
            MenuStrip menu = new MenuStrip();
            MainT.FillMenu(menu);
            // Single throws unless exactly one menu entry is tagged "BaseInfo.ClientS".
            // CreateMenuForm then builds the form from that tag string.
            ToolStripItem item = menu.Items.Cast<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Tag.ToString() == "BaseInfo.ClientS");
            using (Form f = Open(MainT.CreateMenuForm(item.Tag.ToString())))
            {
                // A terminal with no IP address is refused.
                Assert.Single(Click(f, "btnSave_Click"));
                C<TextBox>(f, "txtIp").Text = "192.168.1.9";
                Click(f, "btnSave_Click");
                // The table now has a terminal, so it is no longer offered.
                Assert.Empty(C<ComboBox>(f, "cmbTable").Items);
            }
            // A terminal is reopened by its table's ID, and the address read back is the one saved
            // from the menu-built form.
            using (ClientS f = Open(new ClientS("A1")))
            {
                Assert.Equal("192.168.1.9", C<TextBox>(f, "txtIp").Text);
                C<TextBox>(f, "txtIp").Text = "192.168.1.10";
                Click(f, "btnSave_Click");
            }
            Assert.Equal("192.168.1.10", Scalar("select IP from TBClientList where TableID='A1'"));
        }

        [Fact]
        public void DishesGetAClassAndUnitAndAreFoundAndDeleted()
        {
            Ui.NewDb();
            // A class with no name is refused. The first class added gets ClassID 3.
            using (ClassS f = Open(new ClassS("", "")))
            {
                Assert.Single(Click(f, "btnSave_Click"));
                C<TextBox>(f, "txtClassName0").Text = "热菜";
                Click(f, "btnSave_Click");
            }
            // Opening ClassS with "3" as its first argument and saving adds class 4 with ParentID
            // 3.
            using (ClassS f = Open(new ClassS("3", "")))
            {
                C<TextBox>(f, "txtClassName0").Text = "川菜";
                Click(f, "btnSave_Click");
            }
            // The '|' separator makes group_concat yield "3|3|4|3": class 3 is its own parent, and
            // class 4 is its child.
            Assert.Equal("3|3|4|3", Scalar("select group_concat(ClassID||'|'||ParentID,'|') from TBMenuClass where ClassID>2"));

            using (GoodsS f = Open(new GoodsS("4", "")))
            {
                Assert.Equal(4L, C<ComboBox>(f, "cmbClass2").SelectedValue);
                C<TextBox>(f, "txtName0").Text = "宫保鸡丁";
                // With a name but no code, the save is refused.
                Assert.Single(Click(f, "btnSave_Click"));
                // A code that is not a number is refused, and the dish's picture stays shown.
                C<TextBox>(f, "txtID").Text = "A1";
                Assert.Single(Click(f, "btnSave_Click"));
                // The picture box still holds an image with a nonzero width after the refusal. A
                // null Image would throw here.
                Assert.NotEqual(0, C<PictureBox>(f, "pbMenuPic").Image.Width);
                C<TextBox>(f, "txtID").Text = "1001";
                // Index 1 is stored as UnitID 2, as the reopened form shows.
                C<ComboBox>(f, "cmbUnitID").SelectedIndex = 1;
                // The price boxes are taken as Control because only their Text is used.
                C<Control>(f, "txtSPrice").Text = "28";
                C<Control>(f, "txtCPrice").Text = "12.5";
                Click(f, "btnSave_Click");
            }
            // UnitID holds the TBUnit id that the rest of the program joins on.
            Assert.Equal("个", Scalar("select UnitName0 from TBUnit where UnitID=(select UnitID from TBMenuList where MenuID=1001)"));
            using (GoodsS f = Open(new GoodsS("4", "1001")))
            {
                Assert.Equal(2L, C<ComboBox>(f, "cmbUnitID").SelectedValue);
                Assert.Equal(4L, C<ComboBox>(f, "cmbClass2").SelectedValue);
                C<Control>(f, "txtSPrice").Text = "30";
                Click(f, "btnSave_Click");
            }
            // SPrice comes back as "30.0" because it is stored as a real. MPrice holds 12.5, the
            // value typed into txtCPrice, and it stays after the edit.
            Assert.Equal("30.0|12.5|2|4", Scalar("select SPrice||'|'||MPrice||'|'||UnitID||'|'||ClassID from TBMenuList where MenuID=1001"));

            // Adds a second dish so that the delete below can be seen to remove only the one that
            // was found.
            Dish("1002", "鱼香肉丝", "8");
            using (GoodsM f = Open(new GoodsM()))
            {
                C<TextBox>(f, "txtID").Text = "1001";
                Click(f, "btnFind_Click");
                Assert.Equal(1, C<DataGridView>(f, "gvMenu").Rows.Count);
                // The delete raises two boxes. Afterwards only 1002 is left in TBMenuList.
                Assert.Equal(2, Click(f, "btnDel_Click", DialogResult.Yes).Count);
            }
            Assert.Equal("1002", Scalar("select group_concat(MenuID) from TBMenuList").ToString());
        }

        [Fact]
        public void SetMenusAndRecipesSumTheirDishes()
        {
            Ui.NewDb();
            Dish("1001", "宫保鸡丁", "12.5");
            Dish("1002", "米饭", "1.5");
            // SetMenuS("0") opens a new set menu.
            using (SetMenuS f = Open(new SetMenuS("0")))
            {
                C<TextBox>(f, "txtName0").Text = "双人套餐";
                // With only a name entered, the save is refused.
                Assert.Single(Click(f, "btnSave_Click"));
                DataGridView show = C<DataGridView>(f, "gvShow");
                // 1001 is added twice (2 and then 1), and the stored composition merges these into
                // a single row with Nums 3.
                foreach (var add in new[] { ("1001", "2"), ("1002", "2"), ("1001", "1") })
                {
                    // Makes the row whose MenuID0 cell matches the current cell, which is what
                    // btnAdd_Click adds.
                    show.CurrentCell = show.Rows.Cast<DataGridViewRow>().First(r => r.Cells["MenuID0"].Value.ToString() == add.Item1).Cells["MenuName0"];
                    C<Control>(f, "txtNum").Text = add.Item2;
                    Click(f, "btnAdd_Click");
                }
                // 3 x 12.5 + 2 x 1.5
                Assert.Equal("40.5", C<Control>(f, "txtSPrice").Text);
                Click(f, "btnSave_Click");
            }
            // The new set menu is stored with MenuID 1, ClassID 2, IsCompo 1, and its summed price
            // 40.5 as SPrice.
            Assert.Equal("1|2|1|40.5", Scalar("select MenuID||'|'||ClassID||'|'||IsCompo||'|'||SPrice from TBMenuList where MenuName0='双人套餐'"));
            Assert.Equal("1001x3,1002x2", Scalar("select group_concat(SubMenuID||'x'||Nums) from TBMenuCompose where MenuID=1"));

            // The recipe dish starts with a price of 0, so that its prices can only come from the
            // recipe.
            Dish("1003", "盖饭", "0");
            using (SubGoodsS f = Open(new SubGoodsS("1003")))
            {
                DataGridView show = C<DataGridView>(f, "gvShow");
                // Quantities may be fractions.
                foreach (var add in new[] { ("1001", "0.5"), ("1002", "1.5") })
                {
                    show.CurrentCell = show.Rows.Cast<DataGridViewRow>().First(r => r.Cells["MenuID0"].Value.ToString() == add.Item1).Cells["MenuName0"];
                    C<TextBox>(f, "txtNum").Text = add.Item2;
                    Click(f, "btnAdd_Click");
                }
                // 0.5 x 12.5 + 1.5 x 1.5 = 8.50
                Assert.Equal("8.50", C<Label>(f, "lbSumPrice").Text);
                // With chkCPrice ticked, the sum is stored as both CPrice and MPrice.
                C<CheckBox>(f, "chkCPrice").Checked = true;
                Click(f, "btnSave_Click");
            }
            Assert.Equal("8.5|8.5", Scalar("select CPrice||'|'||MPrice from TBMenuList where MenuID=1003"));
            Assert.Equal(2L, Count("select count(*) from TBMenuGoods where MenuID=1003"));
        }

        [Fact]
        public void MenuOpensTheRecordPickedAndSavesItsChange()
        {
            Ui.NewDb();
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableArea (AreaID,AreaName0,AreaName1,OrderID,PlaceID) values (1,'大厅','大厅',1,'01')");
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,OrderID) values ('A1','A1','A1',1,1,1,1),('A2','A2','A2',1,1,1,2)");
            Form f = null;
            // While CreateMenuForm runs, MemberTests.When answers the ComboItems picker by
            // choosing index 1, which is table A2, the second by OrderID.
            MemberTests.When<ComboItems>(p => MemberTests.Pick(p, 1), () => f = MainT.CreateMenuForm("BaseInfo.TableS"));
            // Open receives f as set inside the lambda, and the using disposes that same form.
            using (f = Open(f))
            {
                Assert.Equal("A2", C<TextBox>(f, "txtID").Text);
                C<TextBox>(f, "txtName0").Text = "窗边";
                Click(f, "btnSave_Click");
            }
            // A1 keeps its name and only A2 is renamed, so the form edited the record that was
            // picked.
            Assert.Equal("A1|A1,A2|窗边", Scalar("select group_concat(TableID||'|'||TableName0) from TBTableList"));
        }

        [Fact]
        public void RecipeFromTheMenuBelongsToTheDishPicked()
        {
            Ui.NewDb();
            Dish("1001", "宫保鸡丁", "12.5");
            Dish("1002", "米饭", "1.5");
            Form f = null;
            // Index 1 in the picker chooses dish 1002, so the recipe is saved under MenuID 1002.
            MemberTests.When<ComboItems>(p => MemberTests.Pick(p, 1), () => f = MainT.CreateMenuForm("BaseInfo.SubGoodsS"));
            using (f = Open(f))
            {
                C<TextBox>(f, "txtNum").Text = "2";
                // No row is selected in gvShow before the add, and the stored ingredient is 1001
                // with a quantity of 2.
                Click(f, "btnAdd_Click");
                Click(f, "btnSave_Click");
            }
            Assert.Equal("1002|1001|2", Scalar("select group_concat(MenuID||'|'||GoodsID||'|'||Nums) from TBMenuGoods"));
        }

        [Fact]
        public void ConsumablesKeepTheirUnit()
        {
            Ui.NewDb();
            using (ConsumablesS f = Open(new ConsumablesS("")))
            {
                C<TextBox>(f, "txtName0").Text = "餐巾纸";
                // A consumable with a name but no code is refused.
                Assert.Single(Click(f, "btnSave_Click"));
                C<Control>(f, "txtID").Text = "9001";
                // Index 2 is stored as UnitID 3, and reopening selects it again.
                C<ComboBox>(f, "cmbUnitID").SelectedIndex = 2;
                C<Control>(f, "txtCPrice").Text = "0.5";
                Click(f, "btnSave_Click");
            }
            using (ConsumablesS f = Open(new ConsumablesS("9001")))
            {
                Assert.Equal(3L, C<ComboBox>(f, "cmbUnitID").SelectedValue);
                C<Control>(f, "txtCPrice").Text = "0.6";
                Click(f, "btnSave_Click");
            }
            // Consumables are stored with ClassID 1 and IsSale 0, apart from the unit and price
            // that were entered.
            Assert.Equal("1|0|3|0.6", Scalar("select ClassID||'|'||IsSale||'|'||UnitID||'|'||CPrice from TBMenuList where MenuID=9001"));
        }

        [Fact]
        public void DiscountSchemesCoverTheTickedClasses()
        {
            Ui.NewDb();
            using (DiscountM f = Open(new DiscountM()))
            {
                // A scheme with no name is refused.
                Assert.Single(Click(f, "btnSave_Click"));
                C<TextBox>(f, "txtName0").Text = "九折";
                C<Control>(f, "txtValue").Text = "0.9";
                // Ticking item 1 adds a TBDiscountRange row for ClassID 2 that carries the
                // scheme's value of 0.9.
                C<CheckedListBox>(f, "chkClass").SetItemChecked(1, true);
                Click(f, "btnSave_Click");
            }
            Assert.Equal("九折|0.9|0", Scalar("select DiscountName0||'|'||DiscountValue||'|'||DiscountFlag from TBDiscountType"));
            Assert.Equal("2|0.9", Scalar("select ClassID||'|'||DiscountValue from TBDiscountRange where DiscountID=1"));
        }

        [Fact]
        public void ImportOverwritesDuplicatesOnlyWhenAskedAndAddsTheRest()
        {
            Ui.NewDb();
            // Seeds class 3 directly so that the import tree has a class to select.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'热菜','热菜',3,1,3,0)");
            Dish("1001", "宫保鸡丁", "12.5");
            using (GoodsI f = Open(new GoodsI()))
            {
                // The rows btnOpen_Click reads from the sheet (it cannot read one here: no OleDb on Mono).
                DataTable dt = new DataTable();
                // Columns.Add(name) creates string columns, so true, false and the numbers are
                // held as their text.
                foreach (string c in new[] { "chk", "MenuID", "MenuName0", "QueryID", "UnitName", "SPrice", "CPrice", "IsStock", "IsDiscount" }) dt.Columns.Add(c);
                // A ticked row that duplicates the existing 1001, with new values.
                dt.Rows.Add(true, "1001", "宫保鸡丁2", "GBJD", "份", "29", "13", false, true);
                dt.Rows.Add(true, "2001", "水煮鱼", "SZY", "份", "48", "20", true, false);
                // An unticked row, which must never be imported.
                dt.Rows.Add(false, "2002", "不要", "BY", "份", "1", "1", false, false);
                C<DataGridView>(f, "gvMenu").DataSource = dt;
                // With no class selected in the tree, the save is refused and nothing is added.
                Assert.Single(Click(f, "btnSave_Click"));
                Assert.Equal(1L, Count("select count(*) from TBMenuList"));

                TreeView tv = C<TreeView>(f, "tvClass");
                // Selects the first child of the first root as the target class.
                tv.SelectedNode = tv.Nodes[0].Nodes[0];
                Click(f, "btnSave_Click");
                // 2001 is added, 1001 keeps its old name because overwriting was not asked for,
                // and the unticked 2002 is skipped.
                Assert.Equal("1001|宫保鸡丁,2001|水煮鱼", Scalar("select group_concat(MenuID||'|'||MenuName0) from TBMenuList"));

                // chkCF asks for duplicates to be overwritten. 2001 is deleted so that this save
                // adds it afresh while overwriting 1001.
                C<CheckBox>(f, "chkCF").Checked = true;
                SqlHelper.ExecuteNonQuery(CommandType.Text, "delete from TBMenuList where MenuID=2001");
                Click(f, "btnSave_Click");
            }
            Assert.Equal("宫保鸡丁2|29.0|13.0|3", Scalar("select MenuName0||'|'||SPrice||'|'||CPrice||'|'||ClassID from TBMenuList where MenuID=1001"));
            // The imported row's IsStock and IsDiscount are stored as 1 and 0, from its "True" and
            // "False" text.
            Assert.Equal("48.0|20.0|1|0", Scalar("select SPrice||'|'||CPrice||'|'||IsStock||'|'||IsDiscount from TBMenuList where MenuID=2001"));
        }

        [Fact]
        public void PasswordChangesOnlyWhenBothEntriesMatch()
        {
            Ui.NewDb();
            using (frmPassword f = Open(new frmPassword()))
            {
                C<TextBox>(f, "txtPW1").Text = "1234";
                // The two entries differ, so the save changes nothing and user 0000 keeps "0000".
                C<TextBox>(f, "txtPW2").Text = "12345";
                Click(f, "btnOK_Click");
                Assert.Equal("0000", Scalar("select PassWord from TBUserInfo where UserID='0000'"));
                C<TextBox>(f, "txtPW2").Text = "1234";
                Click(f, "btnOK_Click");
            }
            Assert.Equal("1234", Scalar("select PassWord from TBUserInfo where UserID='0000'"));
        }

        [Fact]
        public void TranslationsAreSavedForMenusListsAndScreens()
        {
            Ui.NewDb();
            // Seeds one screen text for UserM, which the third save below replaces.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBLanguage (FormID,ControlType,ControlName,ColName,ControlText,ControlText1) values ('UserM','Label','lbName','','이름','姓名')");
            using (frmLanguage f = Open(new frmLanguage()))
            {
                TreeView tv = C<TreeView>(f, "tvClass");
                DataGridView gv = C<DataGridView>(f, "gvMenu");
                // With the first tree node selected, the grid lists the menu rows keyed by
                // MenuTire. MsgW is saved into MenuTitle1.
                gv.Rows.Cast<DataGridViewRow>().First(r => r.Cells["id"].Value.ToString() == "010100").Cells["MsgW"].Value = "직원관리";
                Click(f, "btnSave_Click");

                // The second root lists the combo items, keyed as ListName_ItemValue (Sex_1 is
                // saved to ListName Sex, ItemValue 1).
                tv.SelectedNode = tv.Nodes[1];
                gv.Rows.Cast<DataGridViewRow>().First(r => r.Cells["id"].Value.ToString() == "Sex_1").Cells["MsgW"].Value = "여자";
                Click(f, "btnSave_Click");

                // The screen node of menu row BaseInfo.UserM finds its texts through LEN and SUBSTRING.
                tv.SelectedNode = tv.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Tag.ToString() == "UserM");
                // The UserM screen lists exactly the one seeded text, and saving overwrites its
                // ControlText.
                Assert.Equal(1, gv.Rows.Count);
                gv.Rows[0].Cells["MsgW"].Value = "성명";
                Click(f, "btnSave_Click");
            }
            Assert.Equal("직원관리", Scalar("select MenuTitle1 from TBProgram where MenuTire='010100'"));
            Assert.Equal("여자", Scalar("select ItemText1 from TBComboList where ListName='Sex' and ItemValue='1'"));
            Assert.Equal("성명", Scalar("select ControlText from TBLanguage where FormID='UserM'"));
        }
    }
}
