/*
 * Declares the main window form: its many layout and data controls, a set of Win32 window-long and
 * message constants, and native imports for running shell commands, reading and replacing window
 * slots, forwarding messages to a window procedure and posting messages to other windows. Taken
 * together, the window-long and CallWindowProc imports cover the usual Win32 subclassing steps:
 * read the current procedure through GWL_WNDPROC, install a new one, and pass unhandled messages
 * on to the saved one. Other fields hold a socket manager, lists of chosen file paths and names, a
 * background worker and two static callback delegates. Dispose releases the components container
 * before the base form cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Microsoft.Ink;//手写识别滑杆资源库
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.Security.Cryptography;
using Microsoft.Reporting.WinForms;
using System.Data.SQLite;
using System.Threading;
using TortaVo.RENRONIX.Common.Function;
using System.Net.Sockets;
using TortaVo.RENRONIX.Common.Controls;
namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class MainT : Form
    {
        #region 消息定义
        // 进程
        private const int SW_SHOWNORMAL = 1;
        // 窗口函数
        private const int GWL_WNDPROC = -4;
        /// <summary>
        /// Negative indexes select system slots of the window rather than extra class bytes; -21 is
        /// the per-window user-data slot that any code holding the handle can read or write through
        /// GetWindowLong and SetWindowLong.
        /// </summary>
        private const int GWL_USERDATA = -21;
        // 窗口消息
        private const int WMA_InterPro = 0x0500;
        // System Form Message
        private const int WM_CLOSE = 0x0010;
        private const int WM_SHUTDOWN = 0x0011;
        #endregion

        private Panel pnlFoot;
        private Label lbGP;
        private MenuStrip MainMenu;
        private ToolStrip toolStrip1;
        private ToolStripButton btnCheckIn;
        private ToolStripButton btnAdd;
        private ToolStripButton btnCheckOut;
        private ToolStripButton btnOut;
        private ToolStripButton btnBooking;
        private ToolStripButton btnTable;
        private ToolStripButton btnSum;
        private ToolStripButton btnCook;
        private ToolStripButton btnClass;
        private ToolStripButton btnQuery;
        private ToolStripButton btnPaotui;
        private SplitContainer scMain;
        private Button btnTime;
        private Button btnShow;
        private SplitContainer scSub;
        private ToolStrip tsArea;
        private ListView lvTable;
        private ImageList imageList1;
        private Panel pnlShow;
        private Panel pnlHide;
        private Panel panel2;
        private Panel panel4;
        private PictureBox pictureBox2;
        private Panel panel1;
        private Label lbCapion1;
        private Panel panel6;
        private Panel panel5;
        private Label lbCapion3;
        private PictureBox pictureBox4;
        private Panel panel3;
        private Label lbCapion2;
        private PictureBox pictureBox3;
        private DataGridView dgvList;
        private TextBox txtKey1;
        private Label lbKey1;
        private TextBox txtKey2;
        private Label lbKey2;
        private Label txtOpenType;
        private Label lbOpenType;
        private Label txtAmount;
        private Label lbAmount;
        private Label txtCheckInTime;
        private Label lbCheckInTime;
        private Label txtService;
        private Label lbService;
        private Label txtBaseConsume;
        private Label lbBaseConsume;
        private Label txtStop;
        private Label lbStop;
        private Label txtBooking;
        private Label lbBooking;
        private Label txtUnUse;
        private Label lbUnUse;
        private Label txtUse;
        private Label lbUse;
        private Label txtAll;
        private Label lbAll;
        private Label txtAllAmount;
        private Label lbAllAmount;
        private ComboBox cmbState1;
        private Label lbType1;
        private ComboBox cmbType1;
        private Label lbState1;
        private Label label31;
        private Panel pnlUser;
        private Label lbUser1;
        private Label lbUser2;
        private Panel panel8;
        private Panel panel7;
        private Label label32;
        private Label label33;
        private System.Windows.Forms.Timer timer1;
        private Label lbType2;
        private ComboBox cmbType2;
        private Label lbState2;
        private ComboBox cmbState2;
        private ImageList imageList2;
        private ColumnHeader col2;
        private ColumnHeader col4;
        private ColumnHeader col5;
        private ColumnHeader col1;
        private ImageList imageList3;
        private DataGridViewTextBoxColumn GoodsName;
        private DataGridViewTextBoxColumn SPrice;
        private DataGridViewTextBoxColumn Counts;
        private DataGridViewTextBoxColumn Amount;
        private DataGridViewTextBoxColumn BuyFlag;
        private DataGridViewTextBoxColumn BuyTime;
        private DataGridViewTextBoxColumn InUser;
        private DataGridViewTextBoxColumn Memos;
        private Panel pnlTable;
        private Label lbTable;
        private TextBox txtTable;
        private Label lbMsg;
        private ToolStripButton btnGuqing;
        private WebBrowser webBrowser1;
        private FlowLayoutPanel lpTable;
        private System.Windows.Forms.Timer timerLogin1;
        private LinkLabel linkLabel1;
        private ToolStripButton btnExitSystem;
        private Label lbMsg1;
        private Panel pnlNum;
        private Button btn3;
        private Button button1;
        private Button btnCancel;
        private Button btn0;
        private Button btnClear;
        private Button btnBak;
        private Button btn9;
        private Button btn6;
        private Button btn8;
        private Button btn5;
        private Button btn2;
        private Button btn7;
        private Button btn4;
        private Button btn1;
        private NumTextBox txtNumP;
        private Label lbNumP;
        private System.Windows.Forms.Timer timReLogin;
        private Panel pnlConMenu;
        private Label lb8;
        private Label ln7;
        private Label lb7;
        private Label ln6;
        private Label lb6;
        private Label ln5;
        private Label lb5;
        private Label ln4;
        private Label lb4;
        private Label ln3;
        private Label lb3;
        private Label ln2;
        private Label lb2;
        private Label ln1;
        private Label lb1;

        /// <summary>
        /// Two native handles held as nint, which is 32 or 64 bits to match the process, so they
        /// fit the nint handle parameters of the user32 imports below without conversion.
        /// </summary>
        private nint ToHandle;
        private nint lHwndA;
                
        #region 声明
        /// <summary>
        /// 执行shell命令
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="lpszOp"></param>
        /// <param name="lpszFile"></param>
        /// <param name="lpszParams"></param>
        /// <param name="lpszDir"></param>
        /// <param name="FsShowCmd"></param>
        /// <returns></returns>
        [DllImport("shell32.dll ", EntryPoint = "ShellExecute")]
        public static extern int ShellExecute(nint hwnd, StringBuilder lpszOp, StringBuilder lpszFile, StringBuilder lpszParams, StringBuilder lpszDir, int FsShowCmd);
        /// <summary>
        /// 设置窗口过程的新地址
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern nint SetWindowLong(nint hWnd, int nIndex, NewWndProc dwNewLong);
        /// <summary>
        /// Same entry point as the overload above, but this form takes a raw pointer-sized value,
        /// so a value read earlier, such as an old window procedure from GetWindowLong, can be
        /// written back. With CharSet.Auto and no exact spelling, the runtime binds the
        /// wide-character SetWindowLongW export on Unicode Windows.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern nint SetWindowLong(nint hWnd, int nIndex, nint dwNewLong);
        /// <summary>
        /// Reads the window slot chosen by nIndex, for example GWL_WNDPROC or GWL_USERDATA; a
        /// procedure read through GWL_WNDPROC is the value CallWindowProc takes as its first
        /// argument when forwarding a message to that earlier procedure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern nint GetWindowLong(nint hWnd, int nIndex);
        /// <summary>
        /// 处理事件
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "CallWindowProc", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern nint CallWindowProc(nint wndProc, nint hWnd, int msg, nint wParam, nint lParam);
        /// <summary>
        /// 向特定窗口发送消息
        /// </summary>
        [DllImport("user32.dll ", EntryPoint = "PostMessage", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern nint PostMessage(nint hwnd, int wMsg, nint wParam, nint lParam);

        private TortaVo.RENRONIX.Common.Function.SocketManager socketManager;

        public string CIDinfo;

        private List<String> fileNames = new List<string>(); //文件全路径  
        private List<String> safeFileNames = new List<string>(); //文件名  
        string cip;
        private BackgroundWorker worker;
        private Button selectButton;

        /// <summary>
        /// Static, so each delegate stays reachable for as long as the type is loaded, no matter
        /// which MainT instance assigned it. A delegate handed to native code as a callback has to
        /// stay reachable this way, otherwise a later call into it can fail once the garbage
        /// collector has reclaimed it.
        /// </summary>
        private static declareJD.JDOnKeyPress myOnKeyPress;
        private static declareJD.funcTelReadNo myTelReadNo;
        private TakeAwayT frmTakeAway;

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose, where disposing is true, touches components; on the
            // finalizer path other managed objects may already have been finalized, so they are
            // left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both paths and after the components are released, so the Form base class
            // still gets to clean up its own resources even when nothing was disposed here.
            base.Dispose(disposing);
        }
    }
}
