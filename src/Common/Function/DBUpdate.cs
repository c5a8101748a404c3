namespace TortaVo.RENRONIX.Common.Function
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using GPCY_Library;
    using TortaVo.RENRONIX.Common.Function;

    public class DBUpdate
    {
        /// <summary>
        /// Returns true on every path that reaches the end, including when the version matches no
        /// branch and no SQL is executed.
        /// </summary>
        public bool checkDB()
        {
            string SysVersion = "";
            // The whole table is read only to learn its column set. Checking for SysVersion first
            // avoids a query error on databases that lack that column, which Get1030 adds.
            DataTable configTable = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBSystemConfig");
            // A missing column is given DBNull.Value here, so it takes the same oldest-schema path
            // as a NULL value below.
            object obj2 = configTable.Columns.Contains("SysVersion")
                ? SqlHelper.ExecuteScalar(CommandType.Text, "select SysVersion from TBSystemConfig")
                : DBNull.Value;
            // A NULL SysVersion is treated as the oldest known schema, so the full chain of steps
            // runs. An empty table gives no version, and no step runs.
            if (obj2 is DBNull)
            {
                SysVersion = "1.0.2.6";
            }
            else if (obj2 != null)
            {
                SysVersion = obj2.ToString();
            }
            // The label is found by the control name label1, searching nested controls. Find
            // returns an array, and indexing [0] requires that such a label exists. The form is
            // shown even when no branch will match.
            Loading loading = new Loading();
            ((Label)loading.Controls.Find("label1", true)[0]).Text = "系统数据初始化中，请稍候...";
            loading.Show();
            if (SysVersion == "1.0.2.6")
            {
                // Each Get method is called right here while the string is built, so their schema
                // reads and setting writes happen in this order, before the batch is executed.
                string sql = this.Get1026();
                sql += this.Get1030();
                sql += this.Get1031();
                sql += this.Get1032();
                sql += this.Get1041();
                sql += this.Get1042();
                // The whole upgrade goes to the database as one command text holding many
                // semicolon-separated statements.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql);
            }
            else if (SysVersion == "1.0.2.8")
            {
                string str2 = this.Get1030();
                str2 = (((str2 + this.Get1031()) + this.Get1032()) + this.Get1041()) + this.Get1042();
                SqlHelper.ExecuteNonQuery(CommandType.Text, str2);
            }
            else if (SysVersion == "1.0.3.0")
            {
                string str3 = this.Get1031();
                str3 = (((str3 + this.Get1032()) + this.Get1041()) + this.Get1042());
                SqlHelper.ExecuteNonQuery(CommandType.Text, str3);
            }
            else if (SysVersion == "1.0.3.1")
            {
                string str4 = this.Get1032();
                str4 = ((str4 + this.Get1041()) + this.Get1042());
                SqlHelper.ExecuteNonQuery(CommandType.Text, str4);
            }
            else if (((SysVersion == "1.0.3.2") || (SysVersion == "1.0.3.3")) || ((SysVersion == "1.0.3.4") || (SysVersion == "1.0.3.5"))
                || ((SysVersion == "1.0.3.6") || (SysVersion == "1.0.3.7")) || ((SysVersion == "1.0.3.8") || (SysVersion == "1.0.3.9")) || (SysVersion == "1.0.4.0"))
            {
                string str5 = this.Get1041() + this.Get1042();
                SqlHelper.ExecuteNonQuery(CommandType.Text, str5);
            }
            else if (SysVersion == "1.0.4.1")
            {
                string str6 = this.Get1042();
                SqlHelper.ExecuteNonQuery(CommandType.Text, str6);
            }
            loading.Close();
            return true;
        }

        /// <summary>
        /// Final step of every branch. The VERSION application setting is written while the batch
        /// is still being built, ahead of the database update.
        /// </summary>
        private string Get1042()
        {
            ConfigurationDispose.UpdateAppConfig("VERSION", "1.0.4.2");
            string sql = "";
            // Changes the menu row keyed by MenuTire 070400 in place; if no such row exists, the
            // update changes nothing.
            sql = sql + "update TBProgram set MenuTitle0='微信管理员注册',MenuTitle1='웨쳇관리자설정',MenuPath='Wang.Weixin',keys='【&W】' where MenuTire='070400';";
            // This is the only statement in the file that writes SysVersion, and it is what makes
            // the next checkDB call match no branch.
            return (sql + "update TBSystemConfig set SysVersion='1.0.4.2';");
        }

        /// <summary>
        /// Renames the menu entry at 080200 and creates TBWaimaiList. The CREATE TABLE has no IF
        /// NOT EXISTS, so it fails if a table of that name is already present.
        /// </summary>
        private string Get1041()
        {
            string sql = "";
            sql = sql + "update TBProgram set MenuTitle0='密码管理',MenuTitle1='비빌번호수정',MenuPath='Systems.frmPassword',keys='【&P】' where MenuTire='080200';";
            sql = sql + "CREATE TABLE 'TBWaimaiList' (";
            sql = sql + "'guid'  Varchar(50) NOT NULL COLLATE NOCASE ,";
            sql = sql + "'InputID'  char(12) NOT NULL,";
            sql = sql + "'Tel'  Varchar(50),";
            sql = sql + "'Adds'  Nvarchar(100),";
            sql = sql + "'states' integer,";
            sql = sql + "'memos'   Nvarchar(200),";
            sql = sql + "'paotuiNM' Nvarchar(20),";
            sql = sql + "'paotuiTel' Varchar(50),";
            sql = sql + "'openID'   Varchar(50),";
            sql = sql + "'inDate'   datetime,";
            sql = sql + "'uDate' datetime,";
            // guid is the sole primary key and is COLLATE NOCASE, so two guids that differ only in
            // letter case count as duplicates.
            sql = sql + "PRIMARY KEY ('guid' ASC)";
            return (sql + ");");
        }

        /// <summary>
        /// Rebuilds TBPlaceGoods so that Stock is declared REAL(18,2). SQLite's ALTER TABLE cannot
        /// change a column's type, so the table is renamed, recreated under the old name, filled
        /// from the renamed copy and then dropped.
        /// </summary>
        private string Get1032()
        {
            string sql = "";
            sql = sql + "alter table TBPlaceGoods RENAME TO TBPlaceGoods_1;";
            sql = sql + "CREATE TABLE 'TBPlaceGoods' (";
            sql = sql + "'PlaceID'  char(2) NOT NULL COLLATE NOCASE ,";
            sql = sql + "'MenuID'  integer NOT NULL,";
            sql = sql + "'IsSale'  INTEGER,";
            sql = sql + "'Stock'    REAL(18,2),";
            sql = sql + "'AlarmStock'  numeric DEFAULT 0,";
            sql = sql + "'OrderID'  integer,";
            sql = sql + "PRIMARY KEY ('PlaceID' ASC, 'MenuID' ASC)";
            sql = sql + ");";
            // select * fills the listed columns by position. The old table must have exactly these
            // six columns in this order, and a different column count makes the insert fail.
            sql = sql + "insert into TBPlaceGoods(PlaceID,MenuID,IsSale ,Stock ,AlarmStock,OrderID) select * from TBPlaceGoods_1;";
            return (sql + "drop table TBPlaceGoods_1;");
        }

        /// <summary>
        /// Adds kexian to TBSystemConfig if missing, then rebuilds eight tables by rename, create,
        /// copy and drop. Finally it resets some settings and removes user rows. Each copy uses
        /// select *, so every old table must already match the new column list in count and order.
        /// </summary>
        private string Get1031()
        {
            // The MSW_IP application setting is overwritten while the SQL is being built, before
            // any statement runs.
            ConfigurationDispose.UpdateAppConfig("MSW_IP", "sys.cloudpos.example");
            string sql = "";
            DataTable table = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBSystemConfig");
            // kexian has to exist before the TBSystemConfig rebuild below, whose column list ends
            // with it.
            if (!table.Columns.Contains("kexian"))
            {
                sql = sql + "ALTER TABLE TBSystemConfig ADD COLUMN kexian int;";
            }
            sql = sql + "alter table TBConsumList RENAME TO TBConsumList_1;";
            sql = sql + "CREATE TABLE 'TBConsumList' (";
            sql = sql + "'InputID'  char(12) NOT NULL COLLATE NOCASE ,";
            sql = sql + "'OrderNo'  integer NOT NULL,";
            sql = sql + "'MenuID'  integer,";
            sql = sql + "'SPrice'  numeric,";
            sql = sql + "'CPrice'  numeric,";
            sql = sql + "'MPrice'  numeric,";
            sql = sql + "'Rate'  numeric,";
            sql = sql + "'BuyTime'  datetime,";
            sql = sql + "'BuyFlag'  integer,";
            sql = sql + "'TargetID'  char(12) COLLATE NOCASE ,";
            sql = sql + "'BuyType'  integer,";
            sql = sql + "'Counts'  numeric,";
            sql = sql + "'CountFlag'  integer,";
            sql = sql + "'States'  integer,";
            sql = sql + "'InUser'  char(4) COLLATE NOCASE ,";
            sql = sql + "'TerminalID'  integer,";
            sql = sql + "'Memos'  nvarchar(200) COLLATE NOCASE ,";
            sql = sql + "'PlaceID'  char(2) COLLATE NOCASE ,";
            sql = sql + "'MenuType'  INTEGER,";
            sql = sql + "'UnitID'  integer,";
            sql = sql + "'ClassID'  integer,";
            sql = sql + "PRIMARY KEY ('InputID' ASC, 'OrderNo' ASC)";
            sql = sql + ");";
            sql = sql + "insert into TBConsumList(InputID,OrderNo,MenuID,SPrice,CPrice ,MPrice ,Rate ,BuyTime ,BuyFlag ,TargetID ,BuyType ,Counts ,CountFlag ,States ,InUser,TerminalID ,Memos,PlaceID ,MenuType,UnitID ,ClassID) select * from TBConsumList_1;";
            sql = sql + "drop table TBConsumList_1;";
            sql = sql + "alter table TBMenuList RENAME TO TBMenuList_1;";
            sql = sql + "CREATE TABLE 'TBMenuList' (";
            sql = sql + "'MenuID'  INTEGER NOT NULL,";
            sql = sql + "'MenuName0'  TEXT(30),";
            sql = sql + "'MenuName1'  TEXT(30),";
            sql = sql + "'QueryID'  TEXT(20),";
            sql = sql + "'MenuImage'  BLOB,";
            sql = sql + "'ClassID'  INTEGER,";
            sql = sql + "'UnitID'  INTEGER,";
            sql = sql + "'SPrice'  REAL(18,2),";
            sql = sql + "'CPrice'  REAL(18,2),";
            sql = sql + "'MPrice'  REAL(18,2),";
            sql = sql + "'Discount'  INTEGER,";
            sql = sql + "'Rate'  REAL(18,2),";
            sql = sql + "'OrderID'  INTEGER,";
            sql = sql + "'RemarkName0'  TEXT(200),";
            sql = sql + "'RemarkName1'  TEXT(200),";
            sql = sql + "'IsSale'  INTEGER,";
            sql = sql + "'PlaceID'  TEXT(20),";
            sql = sql + "'IsCompo'  INTEGER,";
            sql = sql + "'IsStock'  INTEGER,";
            sql = sql + "'AlarmStock'  REAL(18,2),";
            sql = sql + "'IsDiscount'  INTEGER,";
            sql = sql + "'IsStop'  INTEGER,";
            sql = sql + "'IsSeason'  INTEGER,";
            sql = sql + "'IsService'  INTEGER,";
            sql = sql + "'IsMCount'  INTEGER,";
            sql = sql + "'IsShowClient'  INTEGER,";
            sql = sql + "'UseYn'  INTEGER,";
            sql = sql + "'Stock'  REAL(18,2),";
            sql = sql + "'IsHotMenu'  INTEGER,";
            sql = sql + "PRIMARY KEY ('MenuID')";
            sql = sql + ");";
            sql = sql + "insert into TBMenuList(MenuID,MenuName0,MenuName1,QueryID,MenuImage,ClassID  ,UnitID  ,SPrice,CPrice,MPrice,Discount ,Rate,OrderID  ,RemarkName0,RemarkName1,IsSale  ,PlaceID,IsCompo  ,IsStock  ,AlarmStock,IsDiscount,IsStop ,IsSeason,IsService,IsMCount,IsShowClient,UseYn,Stock,IsHotMenu) select * from TBMenuList_1;";
            sql = sql + "drop table TBMenuList_1;";
            sql = sql + "alter table TBDiscountType RENAME TO TBDiscountType_1;";
            sql = sql + "CREATE TABLE 'TBDiscountType' (";
            sql = sql + "'DiscountID'  integer PRIMARY KEY AUTOINCREMENT NOT NULL,";
            sql = sql + "'DiscountName0'  nvarchar(30) COLLATE NOCASE ,";
            sql = sql + "'DiscountName1'  nvarchar(30) COLLATE NOCASE ,";
            sql = sql + "'DiscountValue'  numeric,";
            sql = sql + "'DiscountFlag'  integer,";
            sql = sql + "'Monday'  INTEGER,";
            sql = sql + "'Tuesday'  INTEGER,";
            sql = sql + "'Wednesday'  INTEGER,";
            sql = sql + "'Thursday'  INTEGER,";
            sql = sql + "'Friday'  INTEGER,";
            sql = sql + "'Saturday'  INTEGER,";
            sql = sql + "'Sunday'  INTEGER,";
            sql = sql + "'StrDate'  char(4) COLLATE NOCASE ,";
            sql = sql + "'EndDate'  char(4) COLLATE NOCASE ,";
            sql = sql + "'OrderID'  integer,";
            sql = sql + "'IsDefault'  INTEGER,";
            sql = sql + "'UseYn'  integer";
            sql = sql + ");";
            // Copying DiscountID explicitly keeps the existing IDs instead of letting
            // AUTOINCREMENT renumber the rows.
            sql = sql + "insert into TBDiscountType(DiscountID,DiscountName0,DiscountName1,DiscountValue,DiscountFlag  ,Monday  ,Tuesday  ,Wednesday  ,Thursday  ,Friday  ,Saturday  ,Sunday  ,StrDate,EndDate,OrderID ,IsDefault ,UseYn) select * from TBDiscountType_1;";
            sql = sql + "drop table TBDiscountType_1;";
            sql = sql + "alter table TBMenberType RENAME TO TBMenberType_1;";
            sql = sql + "CREATE TABLE 'TBMenberType' (";
            sql = sql + "'MenberTypeID'  integer PRIMARY KEY AUTOINCREMENT NOT NULL,";
            sql = sql + "'MenberTypeName0'  nvarchar(20) COLLATE NOCASE ,";
            sql = sql + "'MenberTypeName1'  nvarchar(20) COLLATE NOCASE ,";
            sql = sql + "'IsPoint'  numeric,";
            sql = sql + "'DefaultPoint'  numeric,";
            sql = sql + "'IsDiscount'  integer,";
            sql = sql + "'IsDeposit'  INTEGER";
            sql = sql + ");";
            sql = sql + "insert into TBMenberType(MenberTypeID,MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit) select * from TBMenberType_1;";
            sql = sql + "drop table TBMenberType_1;";
            // The copy relies on column order. The old table must end with SysVersion, BaseVersion
            // and MemverVersion, which Get1030's ADD COLUMN appends, followed by kexian, appended
            // above. With any other order, values land in the wrong columns, and a different count
            // makes the insert fail.
            sql = sql + "alter table TBSystemConfig RENAME TO TBSystemConfig_1;";
            sql = sql + "CREATE TABLE 'TBSystemConfig' (";
            sql = sql + "'ShopID'\tchar(3) COLLATE NOCASE,";
            sql = sql + "'ShopName'\tnvarchar(20) COLLATE NOCASE,";
            sql = sql + "'Phone'\tvarchar(20) COLLATE NOCASE,";
            sql = sql + "'Address'\tnvarchar(50) COLLATE NOCASE,";
            sql = sql + "'IsChain'\tinteger,";
            sql = sql + "'ServerIP'\tvarchar(20) COLLATE NOCASE,";
            sql = sql + "'VpnID'\tvarchar(20) COLLATE NOCASE,";
            sql = sql + "'VpnPW'\tvarchar(20) COLLATE NOCASE,";
            sql = sql + "'IsPoint'\tinteger,";
            sql = sql + "'IsCoupon'\tinteger,";
            sql = sql + "'IsPointSettle'\tinteger,";
            sql = sql + "'WriteCardID'\tinteger,";
            sql = sql + "'IsRounding'\tinteger,";
            sql = sql + "'CounterPrintWidth'\tinteger,";
            sql = sql + "'CookPrintWidth'\tinteger,";
            sql = sql + "'PrintPage0'\tinteger,";
            sql = sql + "'PrintBack'\tinteger,";
            sql = sql + "'PrintPage1'\tinteger,";
            sql = sql + "'PrintType1'\tinteger,";
            sql = sql + "'IsPrintSend'\tinteger,";
            sql = sql + "'PrintType2'\tinteger,";
            sql = sql + "'IsUsePos'\tinteger,";
            sql = sql + "'IsUseTouch'\tinteger,";
            sql = sql + "'LoginImage'\tBLOB,";
            sql = sql + "'MenuImage'\tBLOB,";
            sql = sql + "'SysImage'\tBLOB,";
            sql = sql + "'IsDirectly'\tinteger,";
            sql = sql + "'PrintNumType'\tinteger,";
            sql = sql + "'StockSale'\tinteger,";
            sql = sql + "'PrintCook'\tinteger,";
            sql = sql + "'PrintTag'\tinteger, ";
            sql = sql + "'SysVersion' Varchar(20), ";
            sql = sql + "'BaseVersion' Varchar(20), ";
            sql = sql + "'MemverVersion' Varchar(20), ";
            sql = sql + "'kexian' int);";

            sql = sql + "insert into TBSystemConfig(ShopID,\tShopName,Phone,Address,IsChain,ServerIP,VpnID,VpnPW,IsPoint,IsCoupon,IsPointSettle,WriteCardID,IsRounding,CounterPrintWidth,CookPrintWidth,PrintPage0,PrintBack,PrintPage1,PrintType1,IsPrintSend,PrintType2,IsUsePos,IsUseTouch,LoginImage,MenuImage,SysImage,IsDirectly,PrintNumType,StockSale,PrintCook,PrintTag, SysVersion, BaseVersion, MemverVersion, kexian) select * from TBSystemConfig_1;";
            sql = sql + "drop table TBSystemConfig_1;";

            sql = sql + "alter table TBEndConsumList RENAME TO TBEndConsumList_1;";
            sql = sql + "CREATE TABLE 'TBEndConsumList' (";
            sql = sql + "'InputID'  char(12) NOT NULL COLLATE NOCASE ,";
            sql = sql + "'OrderNo'  integer NOT NULL,";
            sql = sql + "'MenuID'  integer,";
            sql = sql + "'SPrice'  numeric,";
            sql = sql + "'ZPrice'  numeric,";
            sql = sql + "'CPrice'  numeric,";
            sql = sql + "'MPrice'  numeric,";
            sql = sql + "'Rate'  numeric,";
            sql = sql + "'BuyTime'  datetime,";
            sql = sql + "'BuyFlag'  integer,";
            sql = sql + "'TargetID'  char(12) COLLATE NOCASE ,";
            sql = sql + "'BuyType'  integer,";
            sql = sql + "'Counts'  numeric,";
            sql = sql + "'CountFlag'  integer,";
            sql = sql + "'InUser'  char(4) COLLATE NOCASE ,";
            sql = sql + "'TerminalID'  integer,";
            sql = sql + "'Memos'  nvarchar(200) COLLATE NOCASE ,";
            sql = sql + "'PlaceID'  char(2) COLLATE NOCASE ,";
            sql = sql + "'MenuType'  INTEGER,";
            sql = sql + "'UnitID'  integer,";
            sql = sql + "'ClassID'  integer,";
            sql = sql + "'SettleType'  integer,";
            sql = sql + "PRIMARY KEY ('InputID' ASC, 'OrderNo' ASC)";
            sql = sql + ");";
            sql = sql + "insert into TBEndConsumList(InputID,OrderNo,MenuID ,SPrice ,ZPrice ,CPrice ,MPrice ,Rate ,BuyTime ,BuyFlag ,TargetID,BuyType ,Counts ,CountFlag ,InUser ,TerminalID ,Memos,PlaceID,MenuType ,UnitID ,ClassID ,SettleType) select * from TBEndConsumList_1;";
            sql = sql + "drop table TBEndConsumList_1;";

            sql = sql + "alter table TBPlace RENAME TO TBPlace_1;";
            sql = sql + "CREATE TABLE 'TBPlace' (";
            sql = sql + "'PlaceID'  char(2) NOT NULL COLLATE NOCASE ,";
            sql = sql + "'PlaceName0'  nvarchar(20) COLLATE NOCASE ,";
            sql = sql + "'PlaceName1'  nvarchar(20) COLLATE NOCASE ,";
            sql = sql + "'IsFront'  INTEGER,";
            sql = sql + "'IsStock'  INTEGER,";
            sql = sql + "'IsConsume'  INTEGER,";
            sql = sql + "'Print0'  nvarchar(100) COLLATE NOCASE ,";
            sql = sql + "'DeliveryID'  varchar(4) COLLATE NOCASE ,";
            sql = sql + "'OrderID'  integer,";
            sql = sql + "PRIMARY KEY ('PlaceID' ASC)";
            sql = sql + ");";
            sql = sql + "insert into TBPlace(PlaceID,PlaceName0,PlaceName1,IsFront,IsStock,IsConsume,Print0,DeliveryID,OrderID) select * from TBPlace_1;";
            sql = sql + "drop table TBPlace_1;";

            // TBPlaceGoods is rebuilt here with Stock as numeric. Every path that runs this step
            // runs Get1032 afterwards, which rebuilds it again, so Get1032's definition is the one
            // that remains.
            sql = sql + "alter table TBPlaceGoods RENAME TO TBPlaceGoods_1;";
            sql = sql + "CREATE TABLE 'TBPlaceGoods' (";
            sql = sql + "'PlaceID'  char(2) NOT NULL COLLATE NOCASE ,";
            sql = sql + "'MenuID'  integer NOT NULL,";
            sql = sql + "'IsSale'  INTEGER,";
            sql = sql + "'Stock'  numeric,";
            sql = sql + "'AlarmStock'  numeric DEFAULT 0,";
            sql = sql + "'OrderID'  integer,";
            sql = sql + "PRIMARY KEY ('PlaceID' ASC, 'MenuID' ASC)";
            sql = sql + ");";
            sql = sql + "insert into TBPlaceGoods(PlaceID,MenuID,IsSale ,Stock ,AlarmStock,OrderID) select * from TBPlaceGoods_1;";
            sql = sql + "drop table TBPlaceGoods_1;";

            // The update has no WHERE clause, so it clears VpnID and VpnPW and sets kexian to 0 on
            // every TBSystemConfig row.
            sql = sql + "update TBSystemConfig set VpnID='',VpnPW='',kexian=0;";
            // Sets UseYn to '0' on the menu row at 011200 whose SystemFlag is 0.
            sql = sql + "update TBProgram set UseYn='0' where SystemFlag=0 and MenuTire='011200';";

            // Keeps only the user with UserID '0000' and assigns it PlaceID '01'. Every other user
            // and that user's TBUserPower rows are deleted.
            sql = sql + "update TBUserInfo set PlaceID='01' where UserID='0000';";
            sql = sql + "delete from TBUserInfo where UserID<>'0000';";
            sql = sql + "delete from TBUserPower where UserID<>'0000';";
            
            return sql;
        }

        /// <summary>
        /// Adds the three version columns only when SysVersion is absent, and otherwise returns an
        /// empty string, so this step contributes no SQL. Only SysVersion is checked, so a table
        /// that has SysVersion but lacks the other two gets neither one added.
        /// </summary>
        private string Get1030()
        {
            string sql = "";
            DataTable table = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBSystemConfig");
            if (!table.Columns.Contains("SysVersion"))
            {
                sql = "ALTER TABLE TBSystemConfig ADD COLUMN SysVersion Varchar(20);";
                sql = sql + "ALTER TABLE TBSystemConfig ADD COLUMN BaseVersion Varchar(20);";
                sql = sql + "ALTER TABLE TBSystemConfig ADD COLUMN MemverVersion Varchar(20);";
                // Newly added columns start as NULL. This sets BaseVersion and MemverVersion to
                // empty strings on every row, while SysVersion stays NULL until Get1042 writes it.
                sql = sql + "update TBSystemConfig set BaseVersion='',MemverVersion='';";
            }
            return sql;
        }

        private string Get1026()
        {
            // The update must come before the insert. It moves the existing row from 040600 to
            // 040700, freeing that value. In the reverse order, the new row would also match
            // MenuTire='040600' and be moved too.
            string sql = "update TBProgram set MenuTire='040700' where SystemFlag='0' and MenuTire='040600';";
            return (sql + "insert into TBProgram (SystemFlag,MenuTire,MenuTitle0,MenuTitle1,MenuPath,Keys,UseYn)values('0','040600','综合库存查询','종합재고조회','StockInfo.TotalStockM','【&T】','0');");
        }
    }
}
