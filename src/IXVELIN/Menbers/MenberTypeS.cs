/*
 * Creates or edits one member type row in TBMenberType through a small form. The constructor
 * stores the type id, and an empty id means a new type. On load the deposit yes/no list and the
 * discount scheme list are bound first, and then the stored row, if any, is copied into the
 * controls. While loading, strFlag is 1 so the checkbox handlers do not reset the values being
 * restored. Save validates the form, then runs an INSERT or an UPDATE with SQLite parameters, and
 * the Enter key moves focus from field to field.
 */
#region ==================== 系统引用 ====================
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Properties;
#endregion

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
	public class MenberTypeS : BaseForm
	{
		/// <summary>
		/// Shared by every query method and reassigned before each query, so it only ever holds the
		/// most recent SQL text.
		/// </summary>
		string strSql = "";
		#region ==================== 变量定义 ====================
		/// <summary>
		/// Set to 1 for the whole of the Load handler, so that chkIsPoint_CheckedChanged and
		/// chkIsDiscount_CheckedChanged skip their resets while stored values are being restored.
		/// </summary>
		private int strFlag = 0;	//标志
		/// <summary>
		/// 会员类型
		/// </summary>
		private string id_ = "";
		#endregion

		#region ==================== 控件初始化 ====================
		private Label lbIsDeposit;
		private Label lbDefaultPoint;
		private TextBox txtName1;
		private TextBox txtName0;
		private Label lbName1;
		private Label lbName0;
		private Label lbIsPoint;
		private Label lbIsDiscount;
		private NumTextBox txtDefaultPoint;
		private ComboBox cmbIsDiscount;
		private ComboBox cmbIsDeposit;
		private CheckBox chkIsPoint;
		private CheckBox chkIsDiscount;
		private Button btnIsDiscount;
		private Label label2;
		private Label label1;
		private ImageButton btnSave;
		/// <summary>
		/// Holds the cash-to-point ratio with two decimals; the designer caps it at 1.
		/// </summary>
		private NumericUpDown txtIsPoint;

		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenberTypeS));
			this.lbIsDeposit = new System.Windows.Forms.Label();
			this.lbDefaultPoint = new System.Windows.Forms.Label();
			this.txtName1 = new System.Windows.Forms.TextBox();
			this.txtName0 = new System.Windows.Forms.TextBox();
			this.lbName1 = new System.Windows.Forms.Label();
			this.lbName0 = new System.Windows.Forms.Label();
			this.lbIsPoint = new System.Windows.Forms.Label();
			this.lbIsDiscount = new System.Windows.Forms.Label();
			this.txtDefaultPoint = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
			this.cmbIsDiscount = new System.Windows.Forms.ComboBox();
			this.cmbIsDeposit = new System.Windows.Forms.ComboBox();
			this.chkIsPoint = new System.Windows.Forms.CheckBox();
			this.chkIsDiscount = new System.Windows.Forms.CheckBox();
			this.btnIsDiscount = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
			this.txtIsPoint = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.txtIsPoint)).BeginInit();
			this.SuspendLayout();
			// 
			// lbIsDeposit
			// 
			this.lbIsDeposit.Location = new System.Drawing.Point(1, 165);
			this.lbIsDeposit.Name = "lbIsDeposit";
			this.lbIsDeposit.Size = new System.Drawing.Size(145, 15);
			this.lbIsDeposit.TabIndex = 23;
			this.lbIsDeposit.Text = "是否存值卡";
			this.lbIsDeposit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbDefaultPoint
			// 
			this.lbDefaultPoint.Location = new System.Drawing.Point(1, 105);
			this.lbDefaultPoint.Name = "lbDefaultPoint";
			this.lbDefaultPoint.Size = new System.Drawing.Size(145, 15);
			this.lbDefaultPoint.TabIndex = 22;
			this.lbDefaultPoint.Text = "初始积分";
			this.lbDefaultPoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtName1
			// 
			this.txtName1.Location = new System.Drawing.Point(152, 39);
			this.txtName1.Name = "txtName1";
			this.txtName1.Size = new System.Drawing.Size(173, 21);
			this.txtName1.TabIndex = 21;
			this.txtName1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName1_KeyPress);
			// 
			// txtName0
			// 
			this.txtName0.Location = new System.Drawing.Point(152, 9);
			this.txtName0.Name = "txtName0";
			this.txtName0.Size = new System.Drawing.Size(173, 21);
			this.txtName0.TabIndex = 20;
			this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
			this.txtName0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName0_KeyPress);
			// 
			// lbName1
			// 
			this.lbName1.Location = new System.Drawing.Point(1, 45);
			this.lbName1.Name = "lbName1";
			this.lbName1.Size = new System.Drawing.Size(145, 15);
			this.lbName1.TabIndex = 19;
			this.lbName1.Text = "会员类型名称(外)";
			this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbName0
			// 
			this.lbName0.Location = new System.Drawing.Point(1, 15);
			this.lbName0.Name = "lbName0";
			this.lbName0.Size = new System.Drawing.Size(145, 15);
			this.lbName0.TabIndex = 18;
			this.lbName0.Text = "会员类型名称(中)";
			this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbIsPoint
			// 
			this.lbIsPoint.Location = new System.Drawing.Point(1, 75);
			this.lbIsPoint.Name = "lbIsPoint";
			this.lbIsPoint.Size = new System.Drawing.Size(145, 15);
			this.lbIsPoint.TabIndex = 24;
			this.lbIsPoint.Text = "现金对积分比例";
			this.lbIsPoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbIsDiscount
			// 
			this.lbIsDiscount.Location = new System.Drawing.Point(1, 135);
			this.lbIsDiscount.Name = "lbIsDiscount";
			this.lbIsDiscount.Size = new System.Drawing.Size(145, 15);
			this.lbIsDiscount.TabIndex = 25;
			this.lbIsDiscount.Text = "打折方案选择";
			this.lbIsDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtDefaultPoint
			// 
			this.txtDefaultPoint.Location = new System.Drawing.Point(153, 99);
			this.txtDefaultPoint.Name = "txtDefaultPoint";
			this.txtDefaultPoint.Size = new System.Drawing.Size(172, 21);
			this.txtDefaultPoint.TabIndex = 27;
			this.txtDefaultPoint.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDefaultPoint_KeyPress);
			// 
			// cmbIsDiscount
			// 
			this.cmbIsDiscount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIsDiscount.FormattingEnabled = true;
			this.cmbIsDiscount.Location = new System.Drawing.Point(153, 129);
			this.cmbIsDiscount.Name = "cmbIsDiscount";
			this.cmbIsDiscount.Size = new System.Drawing.Size(172, 20);
			this.cmbIsDiscount.TabIndex = 28;
			this.cmbIsDiscount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbIsDiscount_KeyPress);
			// 
			// cmbIsDeposit
			// 
			this.cmbIsDeposit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIsDeposit.FormattingEnabled = true;
			this.cmbIsDeposit.Location = new System.Drawing.Point(153, 160);
			this.cmbIsDeposit.Name = "cmbIsDeposit";
			this.cmbIsDeposit.Size = new System.Drawing.Size(172, 20);
			this.cmbIsDeposit.TabIndex = 29;
			this.cmbIsDeposit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbIsDeposit_KeyPress);
			// 
			// chkIsPoint
			// 
			this.chkIsPoint.AutoSize = true;
			this.chkIsPoint.Location = new System.Drawing.Point(349, 73);
			this.chkIsPoint.Name = "chkIsPoint";
			this.chkIsPoint.Size = new System.Drawing.Size(84, 16);
			this.chkIsPoint.TabIndex = 30;
			this.chkIsPoint.Text = "是否积分卡";
			this.chkIsPoint.UseVisualStyleBackColor = true;
			this.chkIsPoint.CheckedChanged += new System.EventHandler(this.chkIsPoint_CheckedChanged);
			// 
			// chkIsDiscount
			// 
			this.chkIsDiscount.AutoSize = true;
			this.chkIsDiscount.Location = new System.Drawing.Point(349, 132);
			this.chkIsDiscount.Name = "chkIsDiscount";
			this.chkIsDiscount.Size = new System.Drawing.Size(84, 16);
			this.chkIsDiscount.TabIndex = 31;
			this.chkIsDiscount.Text = "是否打折卡";
			this.chkIsDiscount.UseVisualStyleBackColor = true;
			this.chkIsDiscount.CheckedChanged += new System.EventHandler(this.chkIsDiscount_CheckedChanged);
			// 
			// btnIsDiscount
			// 
			this.btnIsDiscount.BackColor = System.Drawing.Color.Transparent;
			this.btnIsDiscount.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.subAdd0;
			this.btnIsDiscount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnIsDiscount.FlatAppearance.BorderSize = 0;
			this.btnIsDiscount.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnIsDiscount.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnIsDiscount.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnIsDiscount.Location = new System.Drawing.Point(330, 133);
			this.btnIsDiscount.Name = "btnIsDiscount";
			this.btnIsDiscount.Size = new System.Drawing.Size(15, 15);
			this.btnIsDiscount.TabIndex = 111;
			this.btnIsDiscount.UseVisualStyleBackColor = false;
			this.btnIsDiscount.MouseLeave += new System.EventHandler(this.btnIsDiscount_MouseLeave);
			this.btnIsDiscount.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnIsDiscount_MouseMove);
			this.btnIsDiscount.Click += new System.EventHandler(this.btnIsDiscount_Click);
			this.btnIsDiscount.Enter += new System.EventHandler(this.btnIsDiscount_Enter);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label2.ForeColor = System.Drawing.Color.Red;
			this.label2.Location = new System.Drawing.Point(331, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(14, 14);
			this.label2.TabIndex = 112;
			this.label2.Text = "*";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(331, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(14, 14);
			this.label1.TabIndex = 113;
			this.label1.Text = "*";
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.Color.Transparent;
			this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
			this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnSave.FlatAppearance.BorderSize = 0;
			this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSave.ForeColor = System.Drawing.Color.White;
			this.btnSave.Location = new System.Drawing.Point(240, 200);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(85, 29);
			this.btnSave.TabIndex = 114;
			this.btnSave.Text = "保  存";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// txtIsPoint
			// 
			this.txtIsPoint.DecimalPlaces = 2;
			this.txtIsPoint.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
			this.txtIsPoint.Location = new System.Drawing.Point(152, 69);
			this.txtIsPoint.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.txtIsPoint.Name = "txtIsPoint";
			this.txtIsPoint.Size = new System.Drawing.Size(173, 21);
			this.txtIsPoint.TabIndex = 115;
			this.txtIsPoint.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// MenberTypeS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(446, 250);
			this.Controls.Add(this.txtIsPoint);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnIsDiscount);
			this.Controls.Add(this.chkIsDiscount);
			this.Controls.Add(this.chkIsPoint);
			this.Controls.Add(this.cmbIsDeposit);
			this.Controls.Add(this.cmbIsDiscount);
			this.Controls.Add(this.txtDefaultPoint);
			this.Controls.Add(this.lbIsDiscount);
			this.Controls.Add(this.lbIsPoint);
			this.Controls.Add(this.lbIsDeposit);
			this.Controls.Add(this.lbDefaultPoint);
			this.Controls.Add(this.txtName1);
			this.Controls.Add(this.txtName0);
			this.Controls.Add(this.lbName1);
			this.Controls.Add(this.lbName0);
			this.Name = "MenberTypeS";
			this.Text = "会员类型管理";
			this.Load += new System.EventHandler(this.MenberTypeS_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtIsPoint)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}





		#endregion
		#endregion

		#region ==================== 扩展函数 ====================
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id"></param>
		public MenberTypeS(string id)
		{
			InitializeComponent();
			// A flag of "1" also becomes the column suffix in GetListInfo and GetDiscountInfo, so
			// labels and list texts switch language together.
			if (ParamInfo.LANGUAGE_FLAG == "1")
			{
				//英语界面
				GetLanguage(this);
			}
			// A blank id means add and selects the INSERT branch on save; any other id is loaded
			// by GetMemberType and used as the key of the UPDATE.
			id_ = id;
		}
		#endregion

		#region ==================== 加载处理 ====================
		private void MenberTypeS_Load(object sender, EventArgs e)
		{
			try
			{
				// Both lists are bound before GetMemberType because it restores the selections by
				// index and by DiscountID, which need populated items.
				strFlag = 1;
				//获取下列列表信息
				GetListInfo();
				//获取打折方案信息
				GetDiscountInfo();
				//获取会员类型信息
				GetMemberType();
				strFlag = 0;
			}
			catch (Exception ex)
			{
				// The three loaders rethrow their errors, so any load failure ends up in this
				// message box.
				MessageBox.Show(ex.Message,"系统错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region ==================== 方法过程 ====================
		#region 获取会员类型信息
		/// <summary>
		/// 获取会员类型信息
		/// </summary>
		private void GetMemberType()
		{
			try
			{
				// Defaults for a new type: no points, no discount, and deposit index 1, which
				// saves as IsDeposit "0".
				if(id_.Trim() == "")
				{
					txtName0.Text = "";
					txtName1.Text = "";
					txtIsPoint.Text = "0";
					txtIsPoint.Enabled = false;
					txtDefaultPoint.Text = "1";
					txtDefaultPoint.Enabled = false;
					chkIsPoint.Checked = false;
					cmbIsDiscount.Enabled = false;
					chkIsDiscount.Checked = false;
					btnIsDiscount.Enabled = false;
					cmbIsDeposit.SelectedIndex = 1;
				}
				else
				{
					long typeId;
					// Text that does not parse leaves typeId at 0, so the query still contains
					// only a number.
					long.TryParse(id_.Trim(), out typeId);
					strSql = "SELECT * FROM TBMenberType WHERE MenberTypeID=" + typeId;
					DataTable dt = SqlHelper.ExecuteTables(CommandType.Text,strSql);
					if (dt.Rows.Count > 0)
					{
						txtName0.Text = dt.Rows[0]["MenberTypeName0"].ToString();
						// Assigned after txtName0 because txtName0_TextChanged copies the Chinese
						// name into this box; the reverse order would overwrite the stored foreign
						// name.
						txtName1.Text = dt.Rows[0]["MenberTypeName1"].ToString();
						// IsPoint is both the flag and the ratio: "0" means not a point card, and
						// any other value is the ratio shown in txtIsPoint.
						if(dt.Rows[0]["IsPoint"].ToString() == "0")
						{
							txtIsPoint.Text = "0";
							txtIsPoint.Enabled = false;
							txtDefaultPoint.Text = "1";
							txtDefaultPoint.Enabled = false;
							chkIsPoint.Checked = false;
						}
						else
						{
							txtIsPoint.Text = dt.Rows[0]["IsPoint"].ToString();
							txtIsPoint.Enabled = true;
							txtDefaultPoint.Text = dt.Rows[0]["DefaultPoint"].ToString();
							txtDefaultPoint.Enabled = true;
							chkIsPoint.Checked = true;
						}
						// IsDiscount also works as both flag and reference: "0" means no discount,
						// and any other value is the DiscountID saved from cmbIsDiscount. The
						// checkbox, the enabled state and the selected scheme are restored here.
						if(dt.Rows[0]["IsDiscount"].ToString() == "0")
						{
							cmbIsDiscount.Enabled = false;
							chkIsDiscount.Checked = false;
							btnIsDiscount.Enabled = false;
						}
						else
						{
							// SelectedValue matches only a value of the bound column's type (DiscountID is Int64).
							// A scheme deleted since leaves no row selected, so the first one is shown instead.
							cmbIsDiscount.SelectedValue = Convert.ToInt64(dt.Rows[0]["IsDiscount"]);
							if(cmbIsDiscount.SelectedIndex < 0 && cmbIsDiscount.Items.Count > 0)
							{
								cmbIsDiscount.SelectedIndex = 0;
							}
							cmbIsDiscount.Enabled = true;
							chkIsDiscount.Checked = true;
							btnIsDiscount.Enabled = true;
						}
						// IsDeposit "1" maps to the first YesNo row, matching the save code, which
						// writes "1" only for index 0.
						if(dt.Rows[0]["IsDeposit"].ToString() == "1")
						{
							cmbIsDeposit.SelectedIndex = 0;
						}
						else
						{
							cmbIsDeposit.SelectedIndex = 1;
						}
					}
					else
					{
						//设定初始值
						txtName0.Text = "";
						// No stored row for this id gives the same defaults as a new type, but id_
						// stays set, so a save still takes the UPDATE branch.
						txtName1.Text = "";
						txtIsPoint.Text = "0";
						txtIsPoint.Enabled = false;
						txtDefaultPoint.Text = "1";
						txtDefaultPoint.Enabled = false;
						chkIsPoint.Checked = false;
						cmbIsDiscount.Enabled = false;
						chkIsDiscount.Checked = false;
						cmbIsDeposit.SelectedIndex = 1;
						btnIsDiscount.Enabled = false;
					}
				}
			}
			catch(Exception ex)
			{
				// Rethrown to MenberTypeS_Load, which shows the message.
				throw ex;
			}
		}
		#endregion

		#region 获取下列列表信息
		/// <summary>
		/// 获取下列列表信息
		/// </summary>
		private void GetListInfo()
		{
			try
			{
				// The alias keeps DisplayMember fixed while the language changes; for example,
				// flag "1" reads ItemText1 as ItemText.
				strSql = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='YesNo'";
				DataTable dt = SqlHelper.ExecuteTables(CommandType.Text,strSql);
				cmbIsDeposit.DataSource = dt;
				cmbIsDeposit.DisplayMember = "ItemText";
				cmbIsDeposit.ValueMember = "ItemValue";
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region 获取打折方案信息
		/// <summary>
		/// 获取打折方案信息
		/// </summary>
		private void GetDiscountInfo()
		{
			try
			{
				// Only rows with DiscountFlag=0 and UseYn=0 are listed, which is why the save
				// warning speaks of regular schemes only.
				strSql = "SELECT DiscountID, DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName FROM TBDiscountType WHERE DiscountFlag=0 AND UseYn=0";
				DataTable dt = SqlHelper.ExecuteTables(CommandType.Text,strSql);
				// Rebinding replaces the whole list, so after the discount dialog the combo holds
				// the current schemes again.
				cmbIsDiscount.DataSource = dt;
				cmbIsDiscount.DisplayMember = "DiscountName";
				cmbIsDiscount.ValueMember = "DiscountID";
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		#endregion
		#endregion

		#region ==================== 控件操作 ====================
		/// <summary>
		/// 添加按钮进入事件
		/// </summary>
		private void btnIsDiscount_MouseMove(object sender, MouseEventArgs e)
		{
			// Hover image; MouseLeave restores the normal image.
			btnIsDiscount.BackgroundImage = Resources.subAdd1;
		}
		/// <summary>
		/// 添加按钮离开事件
		/// </summary>
		private void btnIsDiscount_MouseLeave(object sender, EventArgs e)
		{
			btnIsDiscount.BackgroundImage = Resources.subAdd0;
		}
		/// <summary>
		/// 添加按钮进入焦点
		/// </summary>
		private void btnIsDiscount_Enter(object sender, EventArgs e)
		{
			// Focus arriving on the small add button is passed on to the scheme combo, so the
			// button is never left holding focus.
			cmbIsDiscount.Focus();
		}
		/// <summary>
		/// 添加打折方案
		/// </summary>
		private void btnIsDiscount_Click(object sender, EventArgs e)
		{
			try
			{
                IXVELIN.BaseInfo.DiscountM mySet = new TortaVo.RENRONIX.IXVELIN.BaseInfo.DiscountM();
				// Any result other than No reloads the schemes, so a scheme added in the dialog
				// can be picked at once.
				if(mySet.ShowDialog() != DialogResult.No)
				{
					GetDiscountInfo();
				}
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// 积分卡是否选择事件
		/// </summary>
		private void chkIsPoint_CheckedChanged(object sender, EventArgs e)
		{
			if(strFlag == 1)
			{
			}
			else
			{
				// Toggling in either direction resets the ratio to 0 and the initial points to 1,
				// so a newly checked point card must get a ratio before save accepts it.
				txtIsPoint.Text = "0";
				txtIsPoint.Enabled = chkIsPoint.Checked;
				txtDefaultPoint.Text = "1";
				txtDefaultPoint.Enabled = chkIsPoint.Checked;
			}
		}

		/// <summary>
		/// 打折卡是否选择事件
		/// </summary>
		private void chkIsDiscount_CheckedChanged(object sender, EventArgs e)
		{
			if(strFlag == 1)
			{
			}
			else
			{
				// The add button and the combo follow the checkbox; save reads
				// cmbIsDiscount.Enabled as the discount choice.
				btnIsDiscount.Enabled = chkIsDiscount.Checked;
				cmbIsDiscount.Enabled = chkIsDiscount.Checked;
			}
		}
		/// <summary>
		/// 保存会员类型信息
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				// Set to 1 by any of point card, discount card or deposit card; it stays 0 only
				// when none of the three is chosen.
				int i = 0;
				//判断中文名称
				if(txtName0.Text.Trim() == "")
				{
					ShowMessge(5,"请输入中文会员类型名称！");
					txtName0.Focus();
					return;
                }
				//判断英文名称
				if(txtName1.Text.Trim() == "")
				{
					// A blank foreign name takes the Chinese name.
					txtName1.Text = txtName0.Text;
				}
				//判断是否积分卡
				if(chkIsPoint.Checked == true)
				{
					if(txtIsPoint.Text.Trim() == "")
					{
						//请输入现金兑积分比例
						ShowMessge(49,"请输入现金兑积分比例（0.9=每消费一元积0.9分）！");
						txtIsPoint.Focus();
						return;
					}
					// Text that is not a number throws here and is reported by the catch at the
					// end.
					if(Convert.ToDouble(txtIsPoint.Text.Trim()) == 0)
					{
						//请输入现金兑积分比例
						ShowMessge(49,"请输入现金兑积分比例（0.9=每消费一元积0.9分）！");
						txtIsPoint.Focus();
						return;
					}
					i = 1;
				}
				//处理初始积分空
				if(txtDefaultPoint.Text == "")
				{
					txtDefaultPoint.Text = "1";
				}
				//判断是否打折卡
				if(chkIsDiscount.Checked == true)
				{
					// An empty list means no scheme can be chosen, and SelectedValue would be null
					// in the parameter code below.
					if(cmbIsDiscount.Items.Count == 0)
					{
						//未设定打折方案！请设定打折方案
						ShowMessge(50,"您还没有设定打折方案(会员打折只支持常规打折方案)！");
						cmbIsDiscount.Focus();
						return;
					}
					i = 1;
				}
				// Index 0 of the YesNo list is the yes row and counts as a deposit card.
				if(cmbIsDeposit.SelectedIndex == 0)
				{
					i = 1;
				}
				if(i == 0)
				{
					//需要选择
					ShowMessge(51,"在积分卡、打折卡、存值卡中必须至少要选择一项！");
					return;
				}
				SQLiteParameter[] parm;
				//添加
				if(id_.Trim() == "")
				{
					parm = new SQLiteParameter[6];
					parm[0] = new SQLiteParameter("MenberTypeName0",txtName0.Text);
					parm[1] = new SQLiteParameter("MenberTypeName1",txtName1.Text);
					// When point card is unchecked this is "0", because the checkbox handler reset
					// the ratio, so IsPoint keeps its flag meaning.
					parm[2] = new SQLiteParameter("IsPoint",txtIsPoint.Text);
					parm[3] = new SQLiteParameter("DefaultPoint",txtDefaultPoint.Text);
					// The enabled state stands for the discount checkbox: an enabled combo saves
					// the chosen DiscountID as text, and otherwise "0" is saved.
					if(cmbIsDiscount.Enabled == true)
					{
						parm[4] = new SQLiteParameter("IsDiscount",cmbIsDiscount.SelectedValue.ToString());
					}
					else
					{
						parm[4] = new SQLiteParameter("IsDiscount","0");
					}
					if(cmbIsDeposit.SelectedIndex == 0)
					{
						parm[5] = new SQLiteParameter("IsDeposit","1");
					}
					else
					{
						parm[5] = new SQLiteParameter("IsDeposit","0");
					}
					strSql = "INSERT INTO TBMenberType (MenberTypeName0,MenberTypeName1,IsPoint,DefaultPoint,IsDiscount,IsDeposit)" +
						"VALUES(@MenberTypeName0,@MenberTypeName1,@IsPoint,@DefaultPoint,@IsDiscount,@IsDeposit)";
					// The form stays open after an insert and id_ stays empty, so saving again
					// inserts another row.
					SqlHelper.ExecuteNonQuery(CommandType.Text,strSql,parm);
					ShowMessge(6,"会员类型信息保存成功！");
				}
					//修改
				else
				{
					parm = new SQLiteParameter[7];
					parm[0] = new SQLiteParameter("MenberTypeID",id_);
					parm[1] = new SQLiteParameter("MenberTypeName0",txtName0.Text);
					parm[2] = new SQLiteParameter("MenberTypeName1",txtName1.Text);
					parm[3] = new SQLiteParameter("IsPoint",txtIsPoint.Text);
					parm[4] = new SQLiteParameter("DefaultPoint",txtDefaultPoint.Text);
					if(cmbIsDiscount.Enabled == true)
					{
						parm[5] = new SQLiteParameter("IsDiscount",cmbIsDiscount.SelectedValue.ToString());
					}
					else
					{
						parm[5] = new SQLiteParameter("IsDiscount","0");
					}
					if(cmbIsDeposit.SelectedIndex == 0)
					{
						parm[6] = new SQLiteParameter("IsDeposit","1");
					}
					else
					{
						parm[6] = new SQLiteParameter("IsDeposit","0");
					}
					strSql = "UPDATE TBMenberType SET MenberTypeName0=@MenberTypeName0,MenberTypeName1=@MenberTypeName1," +
						"IsPoint=@IsPoint,DefaultPoint=@DefaultPoint,IsDiscount=@IsDiscount,IsDeposit=@IsDeposit WHERE MenberTypeID=@MenberTypeID";
					SqlHelper.ExecuteNonQuery(CommandType.Text,strSql,parm);
					ShowMessge(6,"会员类型信息保存成功！");
					// Only the edit path closes the form after saving.
					Close();
				}
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// 填写中文会员类型
		/// </summary>
		private void txtName0_TextChanged(object sender, EventArgs e)
		{
			// Every edit of the Chinese name overwrites the foreign name; save also copies it
			// across when the foreign name is blank.
			txtName1.Text = txtName0.Text;
		}

		private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				txtName1.Select();
			}
		}

		private void txtName1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Enter skips disabled fields, going on to the first enabled field of ratio,
				// scheme and deposit.
				if (txtIsPoint.Enabled == true)
				{
					txtIsPoint.Select();
				}
				else if (cmbIsDiscount.Enabled == true)
				{
					cmbIsDiscount.Select();
				}
				else
				{
					cmbIsDeposit.Select();
				}
			}
		}

		private void txtIsPoint_KeyPress(object sender, KeyPressEventArgs e)
		{
			txtDefaultPoint.Select();
		}

		private void txtDefaultPoint_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// The scheme combo is skipped when discount is off.
				if (cmbIsDiscount.Enabled == true)
				{
					cmbIsDiscount.Select();
				}
				else
				{
					cmbIsDeposit.Select();
				}
			}
		}

		private void cmbIsDiscount_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				cmbIsDeposit.Select();
			}
		}

		private void cmbIsDeposit_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// The Enter chain ends on the save button, so one more Enter presses it.
				btnSave.Select();
			}
		}
		#endregion
	}
}
