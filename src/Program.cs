/*
 * Shows a loading form, then runs the real startup on the first idle event. If the database check
 * passes, a system configuration value chooses whether Main or MainT becomes the context's main
 * form, and the loading form is closed. The shared context carries the loading form in its Tag
 * between the two steps.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.OBRILIO;

namespace TortaVo.RENRONIX
{
    static class Program
    {
        /// <summary>
        /// Shared by Main and the idle handler; its Tag holds the loading form until a main form
        /// takes over.
        /// </summary>
        private static ApplicationContext context;
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {
            // Only the first argument is kept, stored unchanged in PING_YN; further arguments are
            // ignored.
            if (Args.Length > 0) TortaVo.RENRONIX.Common.Function.ParamInfo.PING_YN = Args[0];
            
            Application.SetCompatibleTextRenderingDefault(false);

            Loading loading = new Loading();
            loading.Show();

            context = new ApplicationContext();
            context.Tag = loading;
            // Deferring the work to Idle lets the message loop start and show the loading form
            // first.
            Application.Idle += new EventHandler(Application_Idle);
            Application.Run(context);
        }

        static void Application_Idle(object sender, EventArgs e)
        {
            // Idle keeps firing, so unsubscribing first makes this startup run once.
            Application.Idle -= new EventHandler(Application_Idle);   
            // If the check fails, no main form is set and the loading form stays open.
            if (new DBUpdate().checkDB())
            {
                if (context.MainForm == null)
                {
                    object objUseTouch = SqlHelper.ExecuteScalar(CommandType.Text, "select IsUseTouch from TBSystemConfig");

                    // No row or a NULL value falls back to Main, the same as "0".
                    if (objUseTouch == null || objUseTouch is System.DBNull)
                    {
                        Main frm_OBRILIOMain = new Main();
                        context.MainForm = frm_OBRILIOMain;
                        Loading loading = (Loading)context.Tag;
                        loading.Close();
                        frm_OBRILIOMain.Show();
                    }
                    else
                    {
                        // Any value other than "0", such as "1", opens MainT instead.
                        if (objUseTouch.ToString() == "0")
                        {
                            Main frm_OBRILIOMain = new Main();
                            context.MainForm = frm_OBRILIOMain;
                            Loading loading = (Loading)context.Tag;
                            loading.Close();
                            frm_OBRILIOMain.Show();
                        }
                        else
                        {
                            MainT frm_OBRILIOMainT = new MainT();
                            context.MainForm = frm_OBRILIOMainT;
                            Loading loading = (Loading)context.Tag;
                            loading.Close();
                            frm_OBRILIOMainT.Show();
                        }
                    }
                }
            }
        }
    }
}
