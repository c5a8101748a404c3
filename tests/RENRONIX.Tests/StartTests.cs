/*
 * Checks the start-up pieces on a fresh database in each test. DBUpdate.checkDB must accept a new
 * file and bring older SysVersion values up to 1.0.4.2. SqlHelper must bind parameters and answer
 * the SQL Server functions the queries use, and GlovalFunction.CheckJiamigou1 must refuse without
 * a key and record the reason in ParamInfo. LoginT must refuse by LOGIN_GUBUM and by password, and
 * every back-office menu row must open its own form. The tests share state only through static
 * ParamInfo fields, each set before it is used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.OBRILIO;
using Xunit;

namespace RENRONIX.Tests
{
    /// <summary>The start: Program -> DBUpdate.checkDB over record.db, SqlHelper, the login's refusals, the menu.</summary>
    public class StartTests
    {
        static object Scalar(string sql) => SqlHelper.ExecuteScalar(CommandType.Text, sql);

        [Fact]
        public void NewDatabaseGetsSchemaAndSeedAndNeedsNoUpgrade()
        {
            Ui.NewDb();
            Assert.True(new DBUpdate().checkDB());
            // A new file already carries the latest version, user 0000 with password 0000, front
            // place 01 and the seeded menu rows.
            Assert.Equal("1.0.4.2", Scalar("select SysVersion from TBSystemConfig").ToString());
            Assert.Equal("1", Scalar("select IsUseTouch from TBSystemConfig").ToString());
            Assert.Equal("0000", Scalar("select PassWord from TBUserInfo where UserID='0000'").ToString());
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from TBPlace where PlaceID='01' and IsFront=1")));
            Assert.Equal("Systems.frmPassword", Scalar("select MenuPath from TBProgram where MenuTire='080200'").ToString());
            Assert.True(Scalar("select SysImage from TBSystemConfig") is DBNull, "a new file holds no key and no trial runs");
        }

        [Fact]
        public void OldVersionRunsTheRemainingUpgradeSteps()
        {
            Ui.NewDb();
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update TBSystemConfig set SysVersion='1.0.4.1'; update TBProgram set MenuPath='' where MenuTire='070400'");
            Assert.True(new DBUpdate().checkDB());
            Assert.Equal("1.0.4.2", Scalar("select SysVersion from TBSystemConfig").ToString());
            Assert.Equal("Wang.Weixin", Scalar("select MenuPath from TBProgram where MenuTire='070400'").ToString());

            // 1.0.4.0 also runs the step that creates TBWaimaiList, which has no existence check.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "drop table TBWaimaiList; update TBSystemConfig set SysVersion='1.0.4.0'");
            Assert.True(new DBUpdate().checkDB());
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from TBWaimaiList")));

            // A config table without a row has no version, and the start goes on.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "delete from TBSystemConfig");
            // checkDB still returns true with no config row at all.
            Assert.True(new DBUpdate().checkDB());
        }

        [Fact]
        public void SqlHelperTakesParametersAndServesTheSqlServerFunctions()
        {
            Ui.NewDb();
            // The apostrophe and the non-ASCII text go in as parameter values and come back
            // unchanged.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into TBUnit (UnitID,UnitName0,UnitName1) values (@id,@n0,@n1)",
                new SQLiteParameter("@id", "99"), new SQLiteParameter("@n0", "O'Brien 瓶"), new SQLiteParameter("@n1", "x"));
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, "select UnitName0 from TBUnit where UnitID=@id", new SQLiteParameter("@id", "99"));
            Assert.Equal("O'Brien 瓶", dt.Rows[0][0]);
            // A batch hands back the value of its last select (ClassS inserts and reads the new id this way).
            Assert.Equal("98", Scalar("insert into TBUnit (UnitID,UnitName0) values ('98','b'); select UnitID from TBUnit where UnitID='98'").ToString());
            // CHARINDEX is 1-based: 'c' is the third character of 'abcd', and a character not
            // found gives 0.
            Assert.Equal(3L, Convert.ToInt64(Scalar("select CHARINDEX('c','abcd')")));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select CHARINDEX('z','abcd')")));
            // LEN leaves trailing spaces out, so 'ab  ' counts 2.
            Assert.Equal(2L, Convert.ToInt64(Scalar("select LEN('ab  ')")));
            // The reader is disposed by using, and Read returns true for row 99.
            using (SQLiteDataReader r = SqlHelper.ExecuteReader(CommandType.Text, "select UnitID from TBUnit where UnitID=@id", new SQLiteParameter("@id", "99")))
            {
                Assert.True(r.Read());
            }
        }

        [Fact]
        public void WithoutTheKeyTheLicenceCheckRefuses()
        {
            Ui.NewDb();
            GlovalFunction gf = new GlovalFunction();
            // With LOGIN_CNT 0, CheckJiamigou1 returns false, sets LOGIN_GUBUM to 0 and puts 试用期已过
            // into LOGIN_MSG.
            ParamInfo.LOGIN_CNT = 0;
            Assert.False(gf.CheckJiamigou1());
            Assert.Equal(0, ParamInfo.LOGIN_GUBUM);
            Assert.Contains("试用期已过", ParamInfo.LOGIN_MSG);

            // With LOGIN_CNT 3 it still returns false, but it sets LOGIN_GUBUM to 1 and LOGIN_MSG
            // names the 3.
            ParamInfo.LOGIN_CNT = 3;
            Assert.False(gf.CheckJiamigou1());
            Assert.Equal(1, ParamInfo.LOGIN_GUBUM);
            Assert.Contains("3", ParamInfo.LOGIN_MSG);
        }

        [Fact]
        public void TouchLoginRefusesExpiredTrialAndWrongPassword()
        {
            Ui.NewDb();
            // LOGIN_GUBUM 0 leaves btnOK disabled once the load handler has run; with 1 it is
            // enabled.
            ParamInfo.LOGIN_GUBUM = 0;
            using (var login = new TortaVo.LoginT())
            {
                Ui.Call(login, "LoginT_Load", null, EventArgs.Empty);
                Assert.False(Ui.Get<Button>(login, "btnOK").Enabled);
            }

            ParamInfo.LOGIN_GUBUM = 1;
            using (var login = new TortaVo.LoginT())
            {
                Ui.Call(login, "LoginT_Load", null, EventArgs.Empty);
                Assert.True(Ui.Get<Button>(login, "btnOK").Enabled);
                // lbUser's Tag holds the user id and the txtPW label holds the typed password.
                // 1234 is wrong for user 0000, so there is one entry and no DialogResult.OK.
                Ui.Get<Label>(login, "lbUser").Tag = "0000";
                Ui.Get<Label>(login, "txtPW").Text = "1234";
                Assert.Single(Ui.Answering(() => Ui.Call(login, "btnOK_Click", null, EventArgs.Empty)));
                Assert.NotEqual(DialogResult.OK, login.DialogResult);

                Ui.Get<Label>(login, "txtPW").Text = "0000";
                Ui.Call(login, "btnOK_Click", null, EventArgs.Empty);
                // The right password sets DialogResult.OK and stores the id in ParamInfo.USER_ID.
                Assert.Equal(DialogResult.OK, login.DialogResult);
                Assert.Equal("0000", ParamInfo.USER_ID);
            }
        }

        [Fact]
        public void EveryMenuRowOpensItsBackOfficeForm()
        {
            Ui.NewDb();
            var menu = new MenuStrip();
            // FillMenu builds the top items and their drop-down rows, and each row's Tag names a
            // type under the IXVELIN namespace.
            MainT.FillMenu(menu);
            // The rows whose form takes no record, clicked as the user does; each opens its form.
            var items = menu.Items.Cast<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.OfType<ToolStripMenuItem>())
                .Where(i => typeof(MainT).Assembly.GetType("TortaVo.RENRONIX.IXVELIN." + i.Tag).GetConstructor(Type.EmptyTypes) != null).ToList();
            // BaseInfo.UserM must be among the rows kept, so a filter that dropped everything
            // would not pass unnoticed.
            Assert.Contains(items, i => i.Tag.ToString() == "BaseInfo.UserM");
            foreach (var item in items)
            {
                List<string> opened = new List<string>();
                Timer timer = new Timer { Interval = 50 };
                // Each tick records and closes every modal form outside System.Windows.Forms, so
                // the menu click can return. Copying OpenForms with ToList first keeps Close from
                // changing the collection while it is being walked.
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (f.Modal && !f.GetType().Namespace.StartsWith("System.Windows.Forms"))
                        {
                            opened.Add(f.GetType().FullName);
                            f.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    Assert.Empty(Ui.Answering(item.PerformClick));
                }
                finally
                {
                    timer.Dispose();
                }
                // Exactly one modal form must open for each row, and it must be of the row's own
                // type.
                Assert.Equal(new[] { "TortaVo.RENRONIX.IXVELIN." + item.Tag }, opened);
            }
        }
    }
}
