using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.IXVELIN.BaseInfo;
using Xunit;
using Xunit.Abstractions;

namespace RENRONIX.Tests
{
    public class PlaceGoodsTests
    {
        readonly ITestOutputHelper o;
        public PlaceGoodsTests(ITestOutputHelper o) { this.o = o; }
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);

        [Fact]
        public void Probe()
        {
            Ui.NewDb();
            new GlovalFunction().SetSystemConfig();
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) values (3,'酒水','酒水',3,1,3,0)");
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableArea (AreaName0,AreaName1,OrderID,PlaceID) values ('大厅','大厅',1,'01')");
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,CheckInTime,UserID) values ('01','01','01',1,1,1,'','',0,0,1,'2020-01-01 00:00:00','')");
            using (GoodsS f = new GoodsS("3", ""))
            {
                Ui.Answering(() => f.Show());
                Ui.Get<TextBox>(f, "txtID").Text = "1001";
                Ui.Get<TextBox>(f, "txtName0").Text = "啤酒";
                Ui.Get<Control>(f, "txtSPrice").Text = "8";
                Ui.Get<CheckBox>(f, "chkIsStock").Checked = true;
                o.WriteLine(string.Join(";", Ui.Answering(() => Ui.Call(f, "btnSave_Click", null, EventArgs.Empty))));
            }
            DataTable t = SqlHelper.ExecuteTables(CommandType.Text, "select MenuID,PlaceID,IsStock,typeof(IsStock),IsSale,UseYn,IsStop,Stock,AlarmStock from TBMenuList");
            foreach (DataRow r in t.Rows) o.WriteLine(string.Join("|", r.ItemArray));
            o.WriteLine("AddConsum=" + new TouchInfo().AddConsum("01↕1001↓2↓0↓"));
            o.WriteLine("consum=" + Scalar("select count(*) from TBConsumList") + " placegoods=" + Scalar("select count(*) from TBPlaceGoods"));
        }
    }
}
