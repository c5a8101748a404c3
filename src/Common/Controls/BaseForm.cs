/*
 * Base form that derived windows inherit for shared helpers, plus a fix for the owner reference
 * after a dialog closes. GetLanguage reads the TBLanguage rows for a form and rewrites captions,
 * tool-strip images and grid columns. Small helpers convert images to and from bytes and files,
 * show prompts, and build parameterised SQL for the check-in and consumption tables. The printing
 * helpers render an embedded RDLC report through Export58 or Export78 into the shared m_streams
 * list, reset m_currentPageIndex, and call Print, whose PrintPage58 or PrintPage78 handler draws
 * one stored page per event. The finally blocks then dispose the report and every stream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.OBRILIO;
namespace TortaVo.RENRONIX.Common.Controls
{
    public partial class BaseForm : Form
    {
        /// <summary>
        /// Shared by the query builders below: each one overwrites it and returns the new text, so
        /// a caller must use the result before calling another builder.
        /// </summary>
        protected string strQuery = "";
        /// <summary>
        /// Used by both ShowMessge overloads to look up message text by number when the language
        /// flag is "1".
        /// </summary>
        protected GlovalFunction globalFunction = new GlovalFunction();

        public BaseForm()
        {
            // Applies the designer settings: a fixed single border, no minimize or maximize box,
            // centred on screen, hidden from the taskbar, and a light blue background.
            InitializeComponent();
        }

        // Mono's ShowDialog makes the window that was active this dialog's Owner and keeps it after
        // the close. The program's dialogs are not disposed, so the collector's finalizer would let
        // go of the owner on its own thread, laying the owner out there, which ends the program
        // (GDI+ fails). A closed dialog lets go of it here, on the window's thread.
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base call runs first so that its handling of the destroyed handle happens before
            // the owner link is cut.
            base.OnHandleDestroyed(e);
            // RecreatingHandle is true when the handle is rebuilt while the form stays open, for
            // example after some style changes; the owner must be kept then, so it is cleared only
            // on a real close.
            if (!RecreatingHandle)
            {
                Owner = null;
            }
        }

        #region "系统参数部分"
        /// <summary>
        /// 调用参数:现在界面
        /// </summary>
        /// <param name="frm">Form 要修改的窗体</param>
        public void GetLanguage(Form frm)
        {
            // Any failure, including a bad cast or a non-numeric width, is caught and thrown on to
            // the caller; controls already changed before the failure stay changed.
            try
            {
                string strQuery;
                Control[] controls;
                // Single quotes in the form name are doubled so that the name stays inside the
                // quoted SQL literal.
                strQuery = "SELECT * FROM TBLanguage WHERE FormID='" + frm.Name.Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strQuery);
                ToolStripItem[] tsi;

                // Rows are taken in the order the query returns them; the DataGridView case can
                // move i forward past rows it has already used.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    controls = null;
                    // ControlType picks the action; rows with any other type are skipped.
                    switch (dt.Rows[i]["ControlType"].ToString().Trim())
                    {
                        case "Form":
                            this.Text = dt.Rows[i]["ControlText"].ToString().Trim();
                            break;
                        case "Label":
                            // Controls.Find with true also searches nested containers, and only
                            // the first match is changed; if the name is not found the row is
                            // ignored. The cast throws when the match is not a Label.
                            controls = frm.Controls.Find(dt.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (controls.Length > 0)
                                ((Label)controls[0]).Text = dt.Rows[i]["ControlText"].ToString().Trim();
                            break;
                        case "Button":
                            controls = frm.Controls.Find(dt.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (controls.Length > 0)
                                ((Button)controls[0]).Text = dt.Rows[i]["ControlText"].ToString().Trim();
                            break;
                        case "ToolStripButton":
                            // For tool-strip items, ColName holds the name of the ToolStrip and
                            // ControlName the name of the item inside it.
                            controls = frm.Controls.Find(dt.Rows[i]["ColName"].ToString().Trim(), true);
                            if (controls.Length > 0)
                            {
                                // ToolStrip items are not Controls, so the item has to be looked
                                // up in the strip's own Items collection.
                                tsi = ((ToolStrip)controls[0]).Items.Find(dt.Rows[i]["ControlName"].ToString().Trim(), true);
                                // The image is fetched from the resources by ControlText plus
                                // "01"; for ControlText "Save" the resource name is "Save01". If
                                // no resource has that name, GetObject returns null and the item
                                // is left with no image.
                                if (tsi.Length > 0)
                                    tsi[0].Image =
                                        (Image)Properties.Resources.ResourceManager.GetObject(
                                            dt.Rows[i]["ControlText"].ToString().Trim() + "01");
                            }
                            break;
                        case "RadioButton":
                            controls = frm.Controls.Find(dt.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (controls.Length > 0)
                                ((RadioButton)controls[0]).Text = dt.Rows[i]["ControlText"].ToString().Trim();
                            break;
                        case "GroupBox":
                            controls = frm.Controls.Find(dt.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (controls.Length > 0)
                                ((GroupBox)controls[0]).Text = dt.Rows[i]["ControlText"].ToString().Trim();
                            break;
                        case "TabPage":
                            controls = frm.Controls.Find(dt.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (controls.Length > 0)
                                ((TabPage)controls[0]).Text = dt.Rows[i]["ControlText"].ToString().Trim();
                            break;
                        case "CheckBox":
                            controls = frm.Controls.Find(dt.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (controls.Length > 0)
                                ((CheckBox)controls[0]).Text = dt.Rows[i]["ControlText"].ToString().Trim();
                            break;
                        case "DataGridView":
                            // A view over the whole result table collects every row that belongs
                            // to this grid, not just the current one.
                            System.Data.DataView dv = new DataView(dt);
                            // ControlName is placed between quotes inside the filter expression as
                            // it stands, without escaping.
                            dv.RowFilter = "ControlType='DataGridView' AND ControlName='" + dt.Rows[i]["ControlName"] + "'";
                            // Sorting by Indexs sets the order in which the columns are added, so
                            // Indexs decides the left-to-right order of the grid's columns.
                            dv.Sort = "Indexs";
                            if (dv.Count > 0)
                            {
                                controls = frm.Controls.Find(dv[0]["ControlName"].ToString().Trim(), true);
                                // The grid's columns are cleared before they are rebuilt, so
                                // calling this twice for the same form does not leave duplicate
                                // columns.
                                if (controls.Length > 0)
                                {
                                    ((DataGridView)controls[0]).Columns.Clear();
                                    for (int j = 0; j < dv.Count; j++)
                                    {
                                        DataGridViewColumn col;
                                        // ColType picks the column class: "1" button, "2" check
                                        // box, "3" combo box, "4" image, "5" link; any other
                                        // value, empty included, gives a text box column.
                                        if (dv[j]["ColType"].ToString().Trim() == "1")
                                        {
                                            col = new DataGridViewButtonColumn();
                                        }
                                        else if (dv[j]["ColType"].ToString().Trim() == "2")
                                        {
                                            col = new DataGridViewCheckBoxColumn();
                                        }
                                        else if (dv[j]["ColType"].ToString().Trim() == "3")
                                        {
                                            col = new DataGridViewComboBoxColumn();
                                        }
                                        else if (dv[j]["ColType"].ToString().Trim() == "4")
                                        {
                                            col = new DataGridViewImageColumn();
                                        }
                                        else if (dv[j]["ColType"].ToString().Trim() == "5")
                                        {
                                            col = new DataGridViewLinkColumn();
                                        }
                                        else
                                        {
                                            col = new DataGridViewTextBoxColumn();
                                        }
                                        col.HeaderText = dv[j]["ControlText"].ToString().Trim();
                                        // Name and DataPropertyName both take ColName, so when a
                                        // DataTable is bound to the grid, its column with that
                                        // name fills this grid column.
                                        col.Name = dv[j]["ColName"].ToString().Trim();
                                        col.DataPropertyName = dv[j]["ColName"].ToString().Trim();
                                        // Widths must hold an integer; Convert.ToInt32 throws on
                                        // empty or non-numeric text. A width of 0 hides the column
                                        // instead of sizing it, and a negative width would be
                                        // rejected by the Width setter.
                                        if (Convert.ToInt32(dv[j]["Widths"].ToString()) == 0)
                                        {
                                            col.Visible = false;
                                        }
                                        else
                                        {
                                            col.Width = Convert.ToInt32(dv[j]["Widths"].ToString());
                                        }
                                        //对齐方式Alignment
                                        if (dv[j]["ControlText"].ToString().Trim() == "0")
                                        {
                                            col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                        }
                                        else if (dv[j]["ControlText"].ToString().Trim() == "1")
                                        {
                                            col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                        }
                                        else if (dv[j]["ControlText"].ToString().Trim() == "2")
                                        {
                                            col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                        }
                                        // Every column built from the table is read-only, whatever
                                        // ColType it has.
                                        col.ReadOnly = true;
                                        ((DataGridView)controls[0]).Columns.Add(col);
                                    }
                                    //自动补完一列
                                    DataGridViewColumn colEnd;
                                    // A last empty column with Fill sizing takes up the width the
                                    // fixed columns leave, so the grid has no bare area on its
                                    // right.
                                    colEnd = new DataGridViewTextBoxColumn();
                                    colEnd.Name = "colAuto";
                                    colEnd.HeaderText = "";
                                    colEnd.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                    colEnd.ReadOnly = true;
                                    ((DataGridView)controls[0]).Columns.Add(colEnd);
                                    // Moves i past the rest of this grid's rows so that the grid
                                    // is not built again. With 4 rows for the grid first met at i
                                    // = 2, i becomes 5, and the loop's i++ goes on at 6.
                                    i = i + dv.Count - 1;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 图片转换字节
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        protected byte[] convertByte(Image img)
        {
            // The image is written to a memory stream and read back as a byte array that holds the
            // whole saved file.
            MemoryStream ms = new MemoryStream();
            // RawFormat keeps the format the image was loaded with, so a PNG is saved back as PNG
            // bytes.
            img.Save(ms, img.RawFormat);
            byte[] tempbuffer = new byte[ms.Length];
            ms.Position = 0;
            // Position is reset to 0 first because Save leaves it at the end; the cast to int
            // limits the size to what an int can hold.
            ms.Read(tempbuffer, 0, Convert.ToInt32(ms.Length));
            ms.Close();
            return tempbuffer;
        }
        /// <summary>
        /// 字节转换为图片
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        protected Image convertImg(byte[] datas)
        {
            // GDI+ requires the stream under an image to stay open for as long as the image is
            // used, so the stream is not closed here.
            MemoryStream ms = new MemoryStream(datas);
            Image returnImage = Image.FromStream(ms, true);
            return returnImage;
        }
        /// <summary>
        /// 文件转换为图片
        /// </summary>
        /// <param name="imgPath"></param>
        /// <returns></returns>
        protected Image convertImg1(string imgPath)
        {
            // The stream is left open for the same GDI+ reason, so the file stays open and locked
            // while the returned image lives. A missing file throws FileNotFoundException.
            FileStream fs = new FileStream(imgPath, FileMode.Open, FileAccess.Read);
            Image returnImage = Image.FromStream(fs, true);
            return returnImage;
        }

        /// <summary>
        /// 系统信息提示
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        protected DialogResult ShowMessge(int flag,string msg)
        {
            // With LANGUAGE_FLAG "1" the text comes from GetMessageInfo by its number and msg is
            // ignored; with any other value msg is shown as given.
            if (ParamInfo.LANGUAGE_FLAG=="1")
            {
                return MessageBox.Show(globalFunction.GetMessageInfo(flag), "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                return MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            
        }
        /// <summary>
        /// 系统信息提示
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="btn"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        protected DialogResult ShowMessge(int flag, string msg, MessageBoxButtons btn, MessageBoxIcon icon)
        {
            // Same language rule as the overload above, but the caller picks the buttons and icon,
            // so the returned DialogResult can be Yes, No, Cancel and so on.
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                return MessageBox.Show(globalFunction.GetMessageInfo(flag), "提示", btn, icon);
            }
            else
            {
                return MessageBox.Show(msg, "提示", btn, icon);
            }
        }
        #endregion

        #region "字符串处理"
        /// <summary>
        /// Builds the INSERT for TBCheckIn with 45 columns, each paired with a parameter of the
        /// same name; the caller must add a value for every one of the 45 parameters before running
        /// it.
        /// </summary>
        protected string GetInserTBCheckInQuery()
        {
            strQuery = "INSERT INTO TBCheckIn (";
            strQuery += "InputID,";
            strQuery += "CheckInFlag,";
            strQuery += "TableID,";
            strQuery += "GuestCount,";
            strQuery += "GuestName,";
            strQuery += "StrTime,";
            strQuery += "StrWorkTime,";
            strQuery += "StrUserID,";
            strQuery += "StrPlaceID,";
            strQuery += "StrCounterID,";
            strQuery += "StrOrderID,";
            strQuery += "GroupID,";
            strQuery += "ConsumPrice,";
            strQuery += "BaseConsume,";
            strQuery += "Service,";
            strQuery += "Rate,";
            strQuery += "SumShould,";
            strQuery += "CardDisCount,";
            strQuery += "DisCountType,";
            strQuery += "DisCountCard,";
            strQuery += "PointCard,";
            strQuery += "PointNum,";
            strQuery += "SuiyiDisCount,";
            strQuery += "DJDisCount,";
            strQuery += "ReceivedCard,";
            strQuery += "MenberID,";
            strQuery += "CardID,";
            strQuery += "ReceivedTicket,";
            strQuery += "ReceivedIC,";
            strQuery += "ICCardNO,";
            strQuery += "ReceivedCredit,";
            strQuery += "CompanyID,";
            strQuery += "IsSettle,";
            strQuery += "SettleType,";
            strQuery += "ReceivedCash,";
            strQuery += "SumCost,";
            strQuery += "MPrice,";
            strQuery += "Memos,";
            strQuery += "EndTime,";
            strQuery += "EndWorkTime,";
            strQuery += "EndUserID,";
            strQuery += "EndPlaceID,";
            strQuery += "EndCounterID,";
            strQuery += "EndOrderID,";
            strQuery += "Invoice)";
            strQuery += "VALUES";
            strQuery += "(@InputID,";
            strQuery += "@CheckInFlag,";
            strQuery += "@TableID,";
            strQuery += "@GuestCount,";
            strQuery += "@GuestName,";
            strQuery += "@StrTime,";
            strQuery += "@StrWorkTime,";
            strQuery += "@StrUserID,";
            strQuery += "@StrPlaceID,";
            strQuery += "@StrCounterID,";
            strQuery += "@StrOrderID,";
            strQuery += "@GroupID,";
            strQuery += "@ConsumPrice,";
            strQuery += "@BaseConsume,";
            strQuery += "@Service,";
            strQuery += "@Rate,";
            strQuery += "@SumShould,";
            strQuery += "@CardDisCount,";
            strQuery += "@DisCountType,";
            strQuery += "@DisCountCard,";
            strQuery += "@PointCard,";
            strQuery += "@PointNum,";
            strQuery += "@SuiyiDisCount,";
            strQuery += "@DJDisCount,";
            strQuery += "@ReceivedCard,";
            strQuery += "@MenberID,";
            strQuery += "@CardID,";
            strQuery += "@ReceivedTicket,";
            strQuery += "@ReceivedIC,";
            strQuery += "@ICCardNO,";
            strQuery += "@ReceivedCredit,";
            strQuery += "@CompanyID,";
            strQuery += "@IsSettle,";
            strQuery += "@SettleType,";
            strQuery += "@ReceivedCash,";
            strQuery += "@SumCost,";
            strQuery += "@MPrice,";
            strQuery += "@Memos,";
            strQuery += "@EndTime,";
            strQuery += "@EndWorkTime,";
            strQuery += "@EndUserID,";
            strQuery += "@EndPlaceID,";
            strQuery += "@EndCounterID,";
            strQuery += "@EndOrderID,";
            strQuery += "@Invoice)";
            return strQuery;
        }
        protected string GetUpdateTBCheckInQuery()
        {
            // Only the charge, payment, settlement and closing columns are set; CheckInFlag
            // through GroupID and Rate keep the values written when the row was inserted.
            strQuery = "UPDATE TBCheckIn SET ";
            strQuery += "ConsumPrice=@ConsumPrice,";
            strQuery += "BaseConsume=@BaseConsume,";
            strQuery += "Service=@Service,";
            strQuery += "SumShould=@SumShould,";
            strQuery += "CardDisCount=@CardDisCount,";
            strQuery += "DisCountType=@DisCountType,";
            strQuery += "DisCountCard=@DisCountCard,";
            strQuery += "PointCard=@PointCard,";
            strQuery += "PointNum=@PointNum,";
            strQuery += "SuiyiDisCount=@SuiyiDisCount,";
            strQuery += "DJDisCount=@DJDisCount,";
            strQuery += "ReceivedCard=@ReceivedCard,";
            strQuery += "MenberID=@MenberID,";
            strQuery += "CardID=@CardID,";
            strQuery += "ReceivedTicket=@ReceivedTicket,";
            strQuery += "ReceivedIC=@ReceivedIC,";
            strQuery += "ICCardNO=@ICCardNO,";
            strQuery += "ReceivedCredit=@ReceivedCredit,";
            strQuery += "CompanyID=@CompanyID,";
            strQuery += "IsSettle=@IsSettle,";
            strQuery += "SettleType=@SettleType,";
            strQuery += "ReceivedCash=@ReceivedCash,";
            strQuery += "SumCost=@SumCost,";
            strQuery += "MPrice=@MPrice,";
            strQuery += "Memos=@Memos,";
            strQuery += "EndTime=@EndTime,";
            strQuery += "EndWorkTime=@EndWorkTime,";
            strQuery += "EndUserID=@EndUserID,";
            strQuery += "EndPlaceID=@EndPlaceID,";
            strQuery += "EndCounterID=@EndCounterID,";
            strQuery += "EndOrderID=@EndOrderID,";
            strQuery += "Invoice=@Invoice";
            strQuery += " WHERE ";
            strQuery += "InputID=@InputID";
            return strQuery;
        }
        /// <summary>
        /// Builds the INSERT for TBEndConsumList with 22 columns. Compared with TBConsumList it
        /// also writes ZPrice and SettleType and has no States column.
        /// </summary>
        protected string GetInsertTBEndConsumList()
        {
            strQuery = "INSERT INTO TBEndConsumList ";
            strQuery += "(InputID,";
            strQuery += "OrderNo,";
            strQuery += "MenuID,";
            strQuery += "SPrice,";
            strQuery += "ZPrice,";
            strQuery += "CPrice,";
            strQuery += "MPrice,";
            strQuery += "Rate,";
            strQuery += "BuyTime,";
            strQuery += "BuyFlag,";
            strQuery += "TargetID,";
            strQuery += "BuyType,";
            strQuery += "Counts,";
            strQuery += "CountFlag,";
            strQuery += "InUser,";
            strQuery += "TerminalID,";
            strQuery += "Memos,";
            strQuery += "PlaceID,";
            strQuery += "MenuType,";
            strQuery += "UnitID,";
            strQuery += "ClassID,";
            strQuery += "SettleType)";
            strQuery += "VALUES";
            strQuery += "(@InputID,";
            strQuery += "@OrderNo,";
            strQuery += "@MenuID,";
            strQuery += "@SPrice,";
            strQuery += "@ZPrice,";
            strQuery += "@CPrice,";
            strQuery += "@MPrice,";
            strQuery += "@Rate,";
            strQuery += "@BuyTime,";
            strQuery += "@BuyFlag,";
            strQuery += "@TargetID,";
            strQuery += "@BuyType,";
            strQuery += "@Counts,";
            strQuery += "@CountFlag,";
            strQuery += "@InUser,";
            strQuery += "@TerminalID,";
            strQuery += "@Memos,";
            strQuery += "@PlaceID,";
            strQuery += "@MenuType,";
            strQuery += "@UnitID,";
            strQuery += "@ClassID,";
            strQuery += "@SettleType)";
            return strQuery;
        }
        /// <summary>
        /// Builds the INSERT for TBConsumList with 21 columns, including States; its parameter
        /// names match the column names.
        /// </summary>
        protected string GetInsertTBConsumList()
        {
            strQuery = "INSERT INTO TBConsumList ";
            strQuery += "(InputID,";
            strQuery += "OrderNo,";
            strQuery += "MenuID,";
            strQuery += "SPrice,";
            strQuery += "CPrice,";
            strQuery += "MPrice,";
            strQuery += "Rate,";
            strQuery += "BuyTime,";
            strQuery += "BuyFlag,";
            strQuery += "TargetID,";
            strQuery += "BuyType,";
            strQuery += "Counts,";
            strQuery += "CountFlag,";
            strQuery += "States,";
            strQuery += "InUser,";
            strQuery += "TerminalID,";
            strQuery += "Memos,";
            strQuery += "PlaceID,";
            strQuery += "MenuType,";
            strQuery += "UnitID,";
            strQuery += "ClassID)";
            strQuery += "VALUES";
            strQuery += "(@InputID,";
            strQuery += "@OrderNo,";
            strQuery += "@MenuID,";
            strQuery += "@SPrice,";
            strQuery += "@CPrice,";
            strQuery += "@MPrice,";
            strQuery += "@Rate,";
            strQuery += "@BuyTime,";
            strQuery += "@BuyFlag,";
            strQuery += "@TargetID,";
            strQuery += "@BuyType,";
            strQuery += "@Counts,";
            strQuery += "@CountFlag,";
            strQuery += "@States,";
            strQuery += "@InUser,";
            strQuery += "@TerminalID,";
            strQuery += "@Memos,";
            strQuery += "@PlaceID,";
            strQuery += "@MenuType,";
            strQuery += "@UnitID,";
            strQuery += "@ClassID)";
            return strQuery;
        }
        #endregion

        #region "打印部分"

        /// <summary>
        /// Holds one stream per rendered page. Export58 and Export78 replace the list, CreateStream
        /// fills it, the PrintPage handlers read it, and the Print* methods dispose its streams in
        /// their finally blocks.
        /// </summary>
        IList<Stream> m_streams;
        /// <summary>
        /// Index of the next page to print; the callers must set it to 0 before each Print, since
        /// the page handlers only move it forward.
        /// </summary>
        int m_currentPageIndex;
        /// <summary>
        /// 创建内存流
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fileNameExtension"></param>
        /// <param name="encoding"></param>
        /// <param name="mimeType"></param>
        /// <param name="willSeek"></param>
        /// <returns></returns>
        private Stream CreateStream(string name, string fileNameExtension, Encoding encoding, string mimeType, bool willSeek)
        {
            // Called by LocalReport.Render once for each page it writes. The name, extension,
            // encoding and MIME type are not used, and every page goes into its own memory stream
            // kept in m_streams.
            Stream stream = new MemoryStream();
            m_streams.Add(stream);
            return stream;
        }

        /// <summary>
        /// 导出报表5.8CM
        /// </summary>
        /// <param name="report"></param>
        private void Export58(LocalReport report)
        {
            // EMF output at 6 cm wide and 19 cm high with no margins; Render writes one metafile
            // per page.
            string deviceInfo =
             "<DeviceInfo>" +
             "  <OutputFormat>EMF</OutputFormat>" +
             "  <PageWidth>6CM</PageWidth>" +
             "  <PageHeight>19CM</PageHeight>" +
             "  <MarginTop>0CM</MarginTop>" +
             "  <MarginLeft>0CM</MarginLeft>" +
             "  <MarginRight>0CM</MarginRight>" +
             "  <MarginBottom>0CM</MarginBottom>" +
             "</DeviceInfo>";
            // A new list is made on each export, so streams from an earlier print are no longer
            // reachable through m_streams.
            m_streams = new List<Stream>();
            try
            {
                Warning[] warnings;
                // The "Image" renderer with this device info calls CreateStream for each page, in
                // page order.
                report.Render("Image", deviceInfo, CreateStream, out warnings);
            }
            catch (Exception ex)
            {
                // Only the messages of the inner exceptions are shown, one box each. The exception
                // itself is not thrown on, so printing goes on with whatever pages were rendered,
                // which can be none.
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    MessageBox.Show(inner.Message);
                }
            }
            // Each stream is rewound so that a Metafile can read it from the start.
            foreach (Stream stream in m_streams)
                stream.Position = 0;
            return;
        }
        /// <summary>
        /// 导出报表7.8CM
        /// </summary>
        /// <param name="report"></param>
        private void Export78(LocalReport report)
        {
            // The same device info as Export58 except for an 8 cm page width.
            string deviceInfo =
             "<DeviceInfo>" +
             "  <OutputFormat>EMF</OutputFormat>" +
             "  <PageWidth>8CM</PageWidth>" +
             "  <PageHeight>19CM</PageHeight>" +
             "  <MarginTop>0CM</MarginTop>" +
             "  <MarginLeft>0CM</MarginLeft>" +
             "  <MarginRight>0CM</MarginRight>" +
             "  <MarginBottom>0CM</MarginBottom>" +
             "</DeviceInfo>";
            // As in Export58, a fresh list replaces the one from the last export.
            m_streams = new List<Stream>();
            try
            {
                Warning[] warnings;
                report.Render("Image", deviceInfo, CreateStream, out warnings);
            }
            catch (Exception ex)
            {
                // As in Export58, inner messages are shown and the failure is not thrown on.
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    MessageBox.Show(inner.Message);
                }
            }
            // The streams are rewound for the Metafile reader, as in Export58.
            foreach (Stream stream in m_streams)
                stream.Position = 0;
            return;
        }
        /// <summary>
        /// 多页打印5.8CM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ev"></param>
        private void PrintPage58(object sender, PrintPageEventArgs ev)
        {
            // Called once per printed page; m_currentPageIndex must be below m_streams.Count,
            // which Print makes sure of for the first page by returning when the list is empty.
            Metafile pageImage = new Metafile(m_streams[m_currentPageIndex]);
            ev.Graphics.DrawImage(pageImage, 0, 0, 200, 650);//以左上角为起点，先水平再垂直，向右、下方向缩小或延伸
            // After 3 rendered pages the index goes 1, 2, 3 and HasMorePages becomes false on the
            // third call, which ends the job.
            m_currentPageIndex++;
            ev.HasMorePages = (m_currentPageIndex < m_streams.Count);
        }
        /// <summary>
        /// 多页打印7.8CM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ev"></param>
        private void PrintPage78(object sender, PrintPageEventArgs ev)
        {
            // The same paging as PrintPage58; only the drawn width differs, 260 instead of 200.
            Metafile pageImage = new Metafile(m_streams[m_currentPageIndex]);
            ev.Graphics.DrawImage(pageImage, 0, 0, 260, 650);//向左上方放大来打印，如果不设置后两个参数 会旋转90度打印
            m_currentPageIndex++;
            ev.HasMorePages = (m_currentPageIndex < m_streams.Count);
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="printerName"></param>
        private void Print(string printerName,string flag)
        {

            // With no rendered pages, for example after a failed Render, nothing is sent to the
            // printer.
            if (m_streams == null || m_streams.Count == 0)
                return;

            PrintDocument printDoc = new PrintDocument();

            // StandardPrintController prints without the progress dialog that PrintDocument shows
            // by default.
            printDoc.PrintController = new StandardPrintController();

            // An empty or blank name keeps the default printer that a new PrintDocument starts
            // with.
            if (printerName.Trim() != "")
            {
                // Mono throws on a name the print system does not know, where Windows leaves the
                // settings invalid and the check below drops the job.
                if (!new System.Collections.ArrayList(PrinterSettings.InstalledPrinters).Contains(printerName))
                    return;
                printDoc.PrinterSettings.PrinterName = printerName;
            }

            // When the chosen printer is not usable, the job is dropped without a message and
            // without an exception.
            if (!printDoc.PrinterSettings.IsValid)
            {
                string msg = String.Format("Can't find printer \"{0}\".", printerName);
                return;
            }
            else
            {
                // "0" draws each page with PrintPage58; any other value draws it with PrintPage78.
                if (flag == "0")
                {
                    printDoc.PrintPage += new PrintPageEventHandler(PrintPage58);
                }
                else
                {
                    printDoc.PrintPage += new PrintPageEventHandler(PrintPage78);
                }
                printDoc.Print();
            }
        }

        /// <summary>
        /// 打印加单
        /// </summary>
        /// <param name="t1">桌号</param>
        /// <param name="t2">点单人</param>
        /// <param name="memo">备注</param>
        /// <param name="printName">打印机</param>
        /// <param name="dt">商品明细</param>
        protected void PrintAddConsmumTag(string t1, string t2, string memo, string printName, DsReport.AddConsumDataTable dt)
        {
            // The report is built from an embedded RDLC resource and rendered in memory; nothing
            // is shown on screen.
            LocalReport report = new LocalReport();
            ReportParameter[] rp = new ReportParameter[2];
            rp[0] = new ReportParameter("T1", t1);
            // T2 is the order taker's name in square brackets, followed by the memo when there is
            // one; with t2 "Ann" and memo "no ice" it is "[Ann]no ice".
            if (memo.Trim() == "")
            {
                rp[1] = new ReportParameter("T2", "[" + t2 + "]");
            }
            else
            {
                rp[1] = new ReportParameter("T2", "[" + t2 + "]" + memo);
            }
            // Counts failed SetParameters calls. A failure adds 1 up to 10, so the call is tried
            // at most 11 times before the last exception is thrown on.
            int loop = 0;
            try
            {
                // The report resource is set again on each pass before SetParameters; the width
                // setting is read again each time.
                while (true)
                {
                    if (ParamInfo.COOKPRINTWIDTH == "0")
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.AddConsum58.rdlc";
                    }
                    else
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.AddConsum78.rdlc";
                    }

                    
                    try
                    {
                        report.SetParameters(rp);
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (loop < 10)
                        {
                            loop++;
                            continue;
                        }
                        throw ex;
                    }
                }
                // The data source name must match the dataset name used in the RDLC file, or
                // rendering fails.
                report.DataSources.Add(new ReportDataSource("DsReport_AddConsum", dt));
                // COOKPRINTWIDTH "0" picks the 6 cm layout and export; any other value picks the 8
                // cm ones.
                if (ParamInfo.COOKPRINTWIDTH == "0")
                {
                    Export58(report);
                }
                else
                {
                    Export78(report);
                }
                // Resets paging before Print, since the handlers start from this index.
                m_currentPageIndex = 0;
                // The same width flag decides which page handler Print attaches, so the drawn size
                // matches the layout that was rendered.
                Print(printName,ParamInfo.COOKPRINTWIDTH);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                report.Dispose();
                // Every page stream is disposed once the job is done or has failed; m_streams can
                // be null only when no export has run yet.
                if (m_streams != null && m_streams.Count > 0)
                {
                    foreach (Stream stream in m_streams)
                    {
                        stream.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// 打印交班
        /// </summary>
        /// <param name="arr"></param>
        protected void PrintEndWorkTag(string[] arr)
        {
            // Prints the shift handover report on the default printer, with every value passed as
            // a report parameter and no data source.
            LocalReport report = new LocalReport();
            // arr must hold at least 17 entries, indexes 0 to 16, in the order given below; a
            // shorter array throws IndexOutOfRangeException before anything is rendered.
            ReportParameter[] rp = new ReportParameter[17];
            rp[0] = new ReportParameter("CounterID", arr[0]);//柜台
            rp[1] = new ReportParameter("StrTime", arr[1]);//开始时间
            rp[2] = new ReportParameter("EndTime", arr[2]);//结束时间
            rp[3] = new ReportParameter("ConsumPrice", arr[3]);//营业总额
            rp[4] = new ReportParameter("ReceivedTicket", arr[4]);//抵用券合计
            rp[5] = new ReportParameter("ReceivedCard", arr[5]);//贵宾卡合计
            rp[6] = new ReportParameter("ReceivedIC", arr[6]);//IC卡合计
            rp[7] = new ReportParameter("ReceivedCredit", arr[7]);//信用卡合计
            rp[8] = new ReportParameter("CardDisCount", arr[8]);//低值优惠合计
            rp[9] = new ReportParameter("FreeMoney", arr[9]);//免单金额合计
            rp[10] = new ReportParameter("ReceivedCash", arr[10]);//实际总收入
            rp[11] = new ReportParameter("MoneyU", arr[11]);//Cash
            rp[12] = new ReportParameter("MoneyB", arr[12]);//Card
            rp[13] = new ReportParameter("MoneyD", arr[13]);//AP
            rp[14] = new ReportParameter("Invoice", arr[14]);//发票号
            rp[15] = new ReportParameter("UserID", arr[15]);//操作员
            rp[16] = new ReportParameter("InDate", arr[16]);//交班时间
            // Counts SetParameters retries with the same limit as the other print methods: 11
            // tries at most.
            int loop = 0;
            try
            {
                while (true)
                {
                    // The counter printer width picks the layout here, unlike the add-order print,
                    // which uses the cook printer width.
                    if (ParamInfo.COUNTERPRINTWIDTH == "0")
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.EndWork58.rdlc";
                    }
                    else
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.EndWork78.rdlc";
                    }


                    try
                    {
                        report.SetParameters(rp);
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (loop < 10)
                        {
                            loop++;
                            continue;
                        }
                        throw ex;
                    }
                }
                if (ParamInfo.COUNTERPRINTWIDTH == "0")
                {
                    Export58(report);
                }
                else
                {
                    Export78(report);
                }
                m_currentPageIndex = 0;
                // An empty name sends the job to the default printer.
                Print("", ParamInfo.COUNTERPRINTWIDTH);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                report.Dispose();
                if (m_streams != null && m_streams.Count > 0)
                {
                    foreach (Stream stream in m_streams)
                    {
                        stream.Dispose();
                    }
                }
            }
        }      
        /// <summary>
        /// 打印结账水单
        /// </summary>
        /// <param name="dtChk"></param>
        /// <param name="rp"></param>
        protected void PrintCheckOutTag(DsReport.CheckOutDataTable dtChk, ReportParameter[] rp)
        {
            // Prints the checkout receipt from the given table, using parameters the caller has
            // already built; they must match the parameters declared in the chosen RDLC file.
            LocalReport report = new LocalReport();
            int loop = 0;
            try
            {
                // Lets the report load images from outside the report itself, such as files or
                // URLs named in its image items.
                report.EnableExternalImages = true;
               
                // Retries SetParameters up to 10 times after the first failure, as in the other
                // print methods.
                while (true)
                {
                    if (ParamInfo.COUNTERPRINTWIDTH == "0")
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.CheckOut58.rdlc";
                    }
                    else
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.CheckOut78.rdlc";
                    }


                    try
                    {
                        report.SetParameters(rp);
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (loop < 10)
                        {
                            loop++;
                            continue;
                        }
                        throw ex;
                    }
                }
                // The table is bound under the name DsReport_CheckOut, which the report's dataset
                // must use.
                report.DataSources.Add(new ReportDataSource("DsReport_CheckOut", dtChk));
                if (ParamInfo.COUNTERPRINTWIDTH == "0")
                {
                    Export58(report);
                }
                else
                {
                    Export78(report);
                }
                m_currentPageIndex = 0;
                // Goes to the default printer, with the page handler chosen by the counter printer
                // width, the same flag that picked the layout.
                Print("",ParamInfo.COUNTERPRINTWIDTH);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                report.Dispose();
                if (m_streams != null && m_streams.Count > 0)
                {
                    foreach (Stream stream in m_streams)
                    {
                        stream.Dispose();
                    }
                }
            }
        }        
        /// <summary>
        /// 打印结账消单
        /// </summary>
        /// <param name="dtChk"></param>
        /// <param name="rp"></param>
        protected void PrintConsumListTag(DsReport.CheckOutDataTable dtChk, ReportParameter[] rp)
        {
            // The same steps as PrintCheckOutTag, with the ConsumList layouts instead of CheckOut
            // and without external images.
            LocalReport report = new LocalReport();
            int loop = 0;
            try
            {
                while (true)
                {
                    if (ParamInfo.COUNTERPRINTWIDTH == "0")
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.ConsumList58.rdlc";
                    }
                    else
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.ConsumList78.rdlc";
                    }


                    try
                    {
                        report.SetParameters(rp);
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (loop < 10)
                        {
                            loop++;
                            continue;
                        }
                        throw ex;
                    }
                }
                // Uses the same dataset name and table type as the checkout receipt.
                report.DataSources.Add(new ReportDataSource("DsReport_CheckOut", dtChk));
                if (ParamInfo.COUNTERPRINTWIDTH == "0")
                {
                    Export58(report);
                }
                else
                {
                    Export78(report);
                }
                m_currentPageIndex = 0;
                // Goes to the default printer with the counter width flag.
                Print("", ParamInfo.COUNTERPRINTWIDTH);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                report.Dispose();
                if (m_streams != null && m_streams.Count > 0)
                {
                    foreach (Stream stream in m_streams)
                    {
                        stream.Dispose();
                    }
                }
            }
        }        
        /// <summary>
        /// 打印消息
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="printName"></param>
        protected void PrintMessageTag(string title, string message,string printName)
        {
            // Prints a title and a message; an empty printName means the default printer, and any
            // other name means that printer.
            LocalReport report = new LocalReport();
            ReportParameter[] rp = new ReportParameter[2];
            rp[0] = new ReportParameter("Titles", title);
            rp[1] = new ReportParameter("Msg", message);
            int loop = 0;
            try
            {
                while (true)
                {
                    // With no printer name the counter printer width picks the layout; with a name
                    // the cook printer width picks it.
                    if (printName.Trim() == "")
                    {
                        if (ParamInfo.COUNTERPRINTWIDTH == "0")
                        {
                            report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.Message58.rdlc";
                        }
                        else
                        {
                            report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.Message78.rdlc";
                        }
                    }
                    else
                    {
                        if (ParamInfo.COOKPRINTWIDTH == "0")
                        {
                            report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.Message58.rdlc";
                        }
                        else
                        {
                            report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.Message78.rdlc";
                        }
                    }

                    // Retries SetParameters up to 10 times after the first failure before throwing
                    // on.
                    try
                    {
                        report.SetParameters(rp);
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (loop < 10)
                        {
                            loop++;
                            continue;
                        }
                        throw ex;
                    }
                }
                // The export width follows the same rule as the layout choice above, so the
                // rendered page size matches the RDLC file.
                if (printName.Trim() == "")
                {
                    if (ParamInfo.COUNTERPRINTWIDTH == "0")
                    {
                        Export58(report);
                    }
                    else
                    {
                        Export78(report);
                    }
                }
                else
                {
                    if (ParamInfo.COOKPRINTWIDTH == "0")
                    {
                        Export58(report);
                    }
                    else
                    {
                        Export78(report);
                    }
                }
                // Resets paging before the job is sent.
                m_currentPageIndex = 0;
                Print(printName, ParamInfo.COOKPRINTWIDTH);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                report.Dispose();
                if (m_streams != null && m_streams.Count > 0)
                {
                    foreach (Stream stream in m_streams)
                    {
                        stream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 打印交班标签
        /// </summary>
        /// <param name="rp">报表参数</param>
        protected void PrintEndWordTag(ReportParameter[] rp)
        {
            // The same as PrintEndWorkTag, except that the caller supplies the parameter array,
            // which must match the parameters the EndWork RDLC files declare.
            LocalReport report = new LocalReport();
            int loop = 0;
            try
            {
                while (true)
                {
                    // The layout follows the counter printer width, as for the other counter
                    // prints.
                    if (ParamInfo.COUNTERPRINTWIDTH == "0")
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.EndWork58.rdlc";
                    }
                    else
                    {
                        report.ReportEmbeddedResource = "TortaVo.RENRONIX.OBRILIO.EndWork78.rdlc";
                    }


                    try
                    {
                        report.SetParameters(rp);
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (loop < 10)
                        {
                            loop++;
                            continue;
                        }
                        throw ex;
                    }
                }
                if (ParamInfo.COUNTERPRINTWIDTH == "0")
                {
                    Export58(report);
                }
                else
                {
                    Export78(report);
                }
                // Resets paging before the job is sent.
                m_currentPageIndex = 0;
                // Prints on the default printer, with the page handler chosen by the counter width
                // flag.
                Print("", ParamInfo.COUNTERPRINTWIDTH);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                report.Dispose();
                if (m_streams != null && m_streams.Count > 0)
                {
                    foreach (Stream stream in m_streams)
                    {
                        stream.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
