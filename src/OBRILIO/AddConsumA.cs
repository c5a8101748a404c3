/*
 * Declares the fields for one part of the AddConsumA form: labels, buttons, tabs, a tree view,
 * numeric text boxes, an image list, a context menu, three grids with their column objects, a
 * DataTable and a CustomerDisplay. None of these fields is assigned in this code, so they are null
 * until other code of the class creates them. The Dispose override releases the components
 * container when the form is disposed and then hands off to the base form.
 */
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;

using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumA : BaseForm
    {
        private System.Windows.Forms.Label lbMenu;
        private System.Windows.Forms.Label txtMenu;
        private System.Windows.Forms.GroupBox groupBox1;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtNum;
        private System.Windows.Forms.Label lbNum;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbID;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOK;
        private System.Windows.Forms.TabControl tabMenu;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView gvList;
        private System.Windows.Forms.DataGridView gvConsum;
        private System.Windows.Forms.Label txtTable;
        private System.Windows.Forms.Label lbTable;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnAddConsum;
        private System.Windows.Forms.Button btnMemo;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TreeView tvClass;
        private System.Windows.Forms.Panel pnlNum;
        private System.Windows.Forms.Button btnCancel;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtNumP;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lbNumP;
        private System.Windows.Forms.ContextMenuStrip cMenu;
        /// <summary>
        /// The columns ending in 0 are separate instances from the same-named columns further down,
        /// because a DataGridViewColumn can belong to only one DataGridView at a time.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName0;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitName0;
        private System.Windows.Forms.DataGridViewTextBoxColumn SPrice0;
        private System.Windows.Forms.DataGridViewTextBoxColumn Stock0;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsGuqing0;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsStock0;
        private System.Windows.Forms.DataGridViewTextBoxColumn CPrice0;
        private System.Windows.Forms.DataGridViewTextBoxColumn MPrice0;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rate0;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuType0;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlaceID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassName0;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsCompo0;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCol;
        private Button btnDeposit;
        private Button button1;
        /// <summary>
        /// This second set of column objects duplicates several names of the first set without the
        /// 0 suffix, so renaming either set must keep each column attached to its own grid.
        /// </summary>
        private DataGridViewTextBoxColumn States;
        private DataGridViewTextBoxColumn MenuID;
        private DataGridViewTextBoxColumn MenuName;
        private DataGridViewTextBoxColumn SPrice;
        private DataGridViewTextBoxColumn Counts;
        private DataGridViewTextBoxColumn Price;
        private DataGridViewTextBoxColumn BuyFlag;
        private DataGridViewTextBoxColumn BuyFlagName;
        private DataGridViewTextBoxColumn UnitName;
        private DataGridViewTextBoxColumn ClassName;
        private DataGridViewTextBoxColumn InDate;
        private DataGridViewTextBoxColumn InUser;
        private DataGridViewTextBoxColumn UnitID;
        private DataGridViewTextBoxColumn ClassID;
        private DataGridViewTextBoxColumn CPrice;
        private DataGridViewTextBoxColumn MPrice;
        private DataGridViewTextBoxColumn Rate;
        private DataGridViewTextBoxColumn PlaceID;
        private DataGridViewTextBoxColumn InFlag;
        private DataGridViewTextBoxColumn Memos;
        private DataGridViewTextBoxColumn TargetID;
        private DataGridViewTextBoxColumn OrderNo;
        private DataGridViewTextBoxColumn IsStock;
        private DataGridViewTextBoxColumn MenuType;
        private DataGridView gvMain;
        private Label label3;
        private NumTextBox txtMan;
        private Label txtYajin;
        private Label lbYajin;
        /// <summary>
        /// Link columns draw their cells as hyperlinks, so a click raises the grid's
        /// CellContentClick event instead of starting a cell edit.
        /// </summary>
        private DataGridViewLinkColumn IsSettle;
        private DataGridViewTextBoxColumn InputID;
        private DataGridViewTextBoxColumn StrTime;
        private DataGridViewLinkColumn DelMenu;
        private DataGridViewTextBoxColumn ConsumPrice;
        private DataGridViewTextBoxColumn ReceivedCash;
        private DataGridViewTextBoxColumn GuestCount;
        private DataGridViewTextBoxColumn auto;
        private Label txtPrice;
        private Label lbPrice;
        /// <summary>
        /// Initialised to null and never assigned here, so Dispose must check it before use.
        /// Disposing the container disposes every component that was added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only declared here. This code neither fills it nor binds it to a grid.
        /// </summary>
        private DataTable dtConsum;
        private CustomerDisplay disliay;

        /// <summary>
        /// disposing is true for an explicit Dispose call and false on the finalizer path. Managed
        /// objects such as the container should only be touched on the explicit path, because
        /// during finalization they may already have been collected.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both conditions are required. Without the null check, a form whose container was
            // never created would throw here during disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs on both paths and after the container is released, so the base form still
            // frees its window handle and child controls even when components is null.
            base.Dispose(disposing);
        }
    }
}
