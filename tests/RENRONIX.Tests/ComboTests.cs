using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.IXVELIN.BaseInfo;
using TortaVo.RENRONIX.IXVELIN.Menbers;
using TortaVo.RENRONIX.OBRILIO;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>
    /// Lists bound to record.db columns: Mono's SelectedValue finds an item only when the value has
    /// the column's own type, so each form must set it with the type record.sql gives that column.
    /// </summary>
    public class ComboTests
    {
        static void Sql(string sql) => SqlHelper.ExecuteNonQuery(CommandType.Text, sql);
        static DataRow Row(string sql) => SqlHelper.ExecuteTables(CommandType.Text, sql).Rows[0];
        static string Text(Form f, string control) => Ui.Get<Control>(f, control).Text;

        static T Open<T>(T f) where T : Form
        {
            Assert.Empty(Ui.Answering(() => f.Show()));
            return f;
        }

        /// <summary>Table A1 with one open bill as the order forms leave it: 宫保鸡丁 2 x 28 and 米饭 1 x 22 (class 热菜), 78 in all.</summary>
        static void Bill()
        {
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            Sql("insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'热菜','热菜',3,1,3,0)");
            Sql("insert into TBMenuList (MenuID,MenuName0,MenuName1,QueryID,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,IsSale,PlaceID,IsCompo,IsStock,IsDiscount,IsStop,UseYn,Stock) values " +
                "(101,'宫保鸡丁','宫保鸡丁','GBJD',3,4,28,10,28,0,1,1,'01',0,0,1,0,0,0),(102,'米饭','米饭','MF',3,1,22,1,22,0,2,1,'01',0,0,1,0,0,0)");
            Sql("insert into TBCheckIn (InputID,CheckInFlag,TableID,GuestCount,StrTime,StrUserID,StrPlaceID,StrCounterID,GroupID,ConsumPrice,BaseConsume,Service,IsSettle) values " +
                "('202601010001',0,'A1',2,'2026-01-01 12:00:00','0000','01',1,'',78,0,0,0)");
            Sql("insert into TBConsumList (InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,BuyType,Counts,CountFlag,States,InUser,PlaceID,MenuType,UnitID,ClassID) values " +
                "('202601010001',1,101,28,10,28,0,'2026-01-01 12:00:00',1,0,2,1,1,'0000','01',0,4,3),('202601010001',2,102,22,1,22,0,'2026-01-01 12:00:00',1,0,1,1,1,'0000','01',0,1,3)");
            Sql("insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,UserID) values ('A1','A1','A1',1,1,2,'202601010001','',78,0,1,'0000')");
        }

        /// <summary>The every-day scheme 八折 (DiscountID 1): 80% on class 热菜, marked default.</summary>
        static void DefaultScheme()
        {
            Sql("insert into TBDiscountType (DiscountName0,DiscountName1,DiscountValue,DiscountFlag,OrderID,IsDefault,UseYn) values ('八折','八折',0.8,0,1,1,0)");
            Sql("insert into TBDiscountRange (DiscountID,ClassID,DiscountValue) values (1,3,0.8)");
        }

        static CheckOutB CheckOutB()
        {
            DataSet ds = new DataSet();
            DataTable consum = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBConsumList");
            consum.TableName = "TBConsumList";
            DataTable bill = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBCheckIn");
            bill.TableName = "tbCheckIn";
            ds.Tables.Add(consum);
            ds.Tables.Add(bill);
            return new CheckOutB(ds, "0");
        }

        [Fact]
        public void PayingABillTakesTheDefaultScheme()
        {
            Bill();
            DefaultScheme();
            using (CheckOutA pay = Open(new CheckOutA("202601010001")))
            {
                Assert.Equal("八折", Text(pay, "cmbDisCount"));
                Assert.Equal("15.6", Text(pay, "txtSale"));
                Assert.Equal("62.4", Text(pay, "txtPriceY"));
                Ui.Get<TextBox>(pay, "txtPriceF").Text = "70";
                Ui.Answering(() => Ui.Call(pay, "btnOK_Click", null, EventArgs.Empty));
            }
            DataRow bill = Row("select * from TBCheckIn where InputID='202601010001'");
            // IsSettle 2: paid before the table is cleared, as CheckOutA settles a bill.
            Assert.Equal(2L, bill["IsSettle"]);
            Assert.Equal("1", bill["DisCountType"]);
            Assert.Equal(15.6m, Convert.ToDecimal(bill["CardDisCount"]));
            Assert.Equal(62.4m, Convert.ToDecimal(bill["ReceivedCash"]));
        }

        [Fact]
        public void EveryCheckoutWindowShowsTheAmountDueWithAndWithoutAScheme()
        {
            Bill();
            Form[] forms = { new CheckOutA("202601010001"), CheckOutB(), new CheckOutS("A1") };
            foreach (Form f in forms)
            {
                using (Open(f))
                {
                    Assert.Equal("普通消费", Text(f, "cmbDisCount"));
                    Assert.Equal("78.0", Text(f, "txtPriceY"));
                }
            }
            DefaultScheme();
            forms = new Form[] { new CheckOutA("202601010001"), CheckOutB(), new CheckOutS("A1") };
            foreach (Form f in forms)
            {
                using (Open(f))
                {
                    Assert.Equal("八折", Text(f, "cmbDisCount"));
                    Assert.Equal("62.4", Text(f, "txtPriceY"));
                }
            }
        }

        [Fact]
        public void ReopenedRecordsShowAndKeepTheirStoredChoices()
        {
            Ui.NewDb();
            ParamInfo.PING_YN = "0";
            Sql("insert into TBPlace (PlaceID,PlaceName0,PlaceName1,IsFront,IsStock,IsConsume,Print0,DeliveryID,OrderID) values ('02','厨房','厨房',0,0,1,'','0',2)");
            using (UserS f = Open(new UserS("")))
            {
                Ui.Get<TextBox>(f, "txtUserID").Text = "0001";
                Ui.Get<TextBox>(f, "txtName0").Text = "李四";
                Ui.Get<ComboBox>(f, "cmbSex").SelectedIndex = 1;
                Ui.Get<ComboBox>(f, "cmbPlaceID").SelectedIndex = 3;
                Ui.Get<ComboBox>(f, "cmbUseYN").SelectedIndex = 1;
                Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty));
            }
            using (UserS f = Open(new UserS("0001")))
            {
                Assert.Equal("1|02|1", Ui.Get<ComboBox>(f, "cmbSex").SelectedValue + "|" + Ui.Get<ComboBox>(f, "cmbPlaceID").SelectedValue + "|" + Ui.Get<ComboBox>(f, "cmbUseYN").SelectedValue);
            }

            // A member of the second type, edited and saved again, stays of that type.
            Sql("insert into TBMenberType (MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) values ('银卡','银卡',1,0,0,1),('金卡','金卡',1,0,0,1)");
            Sql("insert into TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States) values ('10000001','张三','张三','8888',2,'000000','1','1990-01-01','138',0,0,'0','00000000','N')");
            using (MenberInfoS f = Open(new MenberInfoS("10000001")))
            {
                Assert.Equal("金卡", Text(f, "cmbMenberType"));
                Ui.Get<Control>(f, "txtphone").Text = "139";
                Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty));
            }
            Assert.Equal("2|1|139", string.Join("|", Row("select MenberTypeID,Sex,phone from TBMenberInfo").ItemArray));
        }
    }
}
