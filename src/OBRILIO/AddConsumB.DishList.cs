/*
 * Looks up menu items as the user types an ID, then adds the chosen one with a quantity or records
 * a table deposit. The lookup has two views: a flat grid on tab 0 and a category tree on the other
 * tabs. Typing in txtID calls GetMenuList, which reloads the grid or rebuilds the tree, highlights
 * the first match and puts its name in txtMenu. Key handlers move the selection and pass focus
 * between txtID and txtNum; Enter in txtNum, the OK button or the pnlNum popup's button validates
 * the selection and quantity before AddConsum is called. The popup's btnAdd.Tag sets its mode: "1"
 * adds a dish, "3" adds a deposit to the table's TBTableList row. Queries are built as
 * concatenated text in the field b and run through SqlHelper.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System.Net.NetworkInformation;


namespace TortaVo.RENRONIX.OBRILIO
{
	public partial class AddConsumB : BaseForm
	{
		/// <summary>
		/// Holds the SQL text for each query or update; each use overwrites it just before running
		/// it.
		/// </summary>
		string b = "";
		string commandText = "";
		GlovalFunction consumBll = new GlovalFunction();
		GlovalFunction d = new GlovalFunction();
		GlovalFunction menuHelper = new GlovalFunction();
		string sql = "";
		string SQL = "";
		/// <summary>
		/// Reloads the dish list for the typed text menuId. On tab 0 it queries dishes whose MenuID
		/// or QueryID contains menuId anywhere and binds them to gvList. On the other tabs it loads
		/// every sellable dish and all classes, builds tvClass, and selects the first dish whose
		/// MenuID or QueryID starts with menuId. Exceptions are rethrown to the caller.
		/// </summary>
		private void GetMenuList(string menuId)
		{
			try
			{
				pnlNum.Visible = false;

				if (tabMenu.SelectedIndex == 0)
				{
					// Single quotes are doubled so the typed text stays inside the LIKE string
					// literal; a null menuId becomes an empty pattern, '%%', which matches every
					// sellable dish.
					string likeId = (menuId ?? "").Replace("'", "''");
					// Columns get a trailing 0 in their aliases because the grid cells are read by
					// those names, e.g. Cells["MenuName0"]. Stock and IsGuqing come from
					// TBPlaceGoods: when the dish's PlaceID holds one place (no comma), that place
					// is used; when it lists several, such as "3,5", ParamInfo.PLACE_ID is used
					// instead.
					b = "SELECT MenuID MenuID0,MenuName"
						+ ParamInfo.LANGUAGE_FLAG
						+ " MenuName0,(SELECT UnitName"
						+ ParamInfo.LANGUAGE_FLAG
						+ " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) "
						+ "UnitName0,SPrice SPrice0,"
						+ "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID "
						+ "AND MenuID=TBMenuList.MenuID) ELSE (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " "
						+ "AND MenuID=TBMenuList.MenuID) END Stock0,"
						+ "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID "
						+ "AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " "
						+ "AND MenuID=TBMenuList.MenuID) END IsGuqing0,"
						+ "IsStock IsStock0,CPrice CPrice0,MPrice MPrice0,Rate Rate0,"
						+ "PlaceID PlaceID0,UnitID UnitID0,ClassID ClassID0,(SELECT ClassName"
						+ ParamInfo.LANGUAGE_FLAG
						+ " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName0,IsCompo IsCompo0"
						+ " FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 AND (MenuID LIKE '%"
						+ likeId
						+ "%' OR QueryID  LIKE '%"
						+ likeId
						+ "%') ORDER BY OrderID";
					gvList.DataSource = SqlHelper.ExecuteTables(CommandType.Text, b);
					// The first row is preselected because the arrow handlers in txtID_KeyDown
					// move from SelectedRows[0]; its name goes to txtMenu.
					if (gvList.Rows.Count > 0)
					{
						txtMenu.Text = gvList.Rows[0].Cells["MenuName0"].Value.ToString();
						gvList.Rows[0].Selected = true;
					}
					else
					{
						txtMenu.Text = "";
					}
				}
				else
				{
					// tn, tn1 and tn2 are reused for the top, middle and leaf levels of the tree;
					// tnSelected keeps the first prefix match found across all branches, in build
					// order.
					TreeNode tn = new TreeNode();
					TreeNode tn1 = new TreeNode();
					TreeNode tn2 = new TreeNode();
					TreeNode tnSelected = null;
					TreeNode tnFirst = null;
					tvClass.Nodes.Clear();

					//查询菜品资料表信息
					b = "SELECT MenuID ,QueryID,MenuName"
						+ ParamInfo.LANGUAGE_FLAG
						+ " MenuName,(SELECT UnitName"
						+ ParamInfo.LANGUAGE_FLAG
						+ " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) "
						+ "UnitName,SPrice ,"
						+ "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID "
						+ "AND MenuID=TBMenuList.MenuID) ELSE (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " "
						+ "AND MenuID=TBMenuList.MenuID) END Stock,"
						+ "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID "
						+ "AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " "
						+ "AND MenuID=TBMenuList.MenuID) END IsGuqing,"
						+ "IsStock,CPrice,MPrice,Rate,"
						+ "PlaceID,UnitID,ClassID,(SELECT ClassName"
						+ ParamInfo.LANGUAGE_FLAG
						+ " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,IsCompo,IsHotMenu "
						+ " FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 " +
						 " ORDER BY OrderID";
					// One query loads every sellable dish together with QueryID and IsHotMenu;
					// each branch below filters this table in memory with DataTable.Select rather
					// than querying again.
					DataTable dtMenuList = SqlHelper.ExecuteTables(CommandType.Text, b);

					//查询菜品分类列表
					b = "SELECT ClassID,ClassName"
						+ ParamInfo.LANGUAGE_FLAG
						+ " ClassName,ParentID,OrderID FROM TBMenuClass WHERE ClassID<>1 AND ClassID<>2 AND UseYn=0";
					// Classes 1 and 2 are left out of the class tree; class 2 dishes get their own
					// set-meal branch below.
					DataTable dtClass = SqlHelper.ExecuteTables(CommandType.Text, b);


					//获得推荐菜编号
					DataRow[] dr = dtMenuList.Select("IsHotMenu=1");
					// The recommended branch is added first, and only when some dish has
					// IsHotMenu=1; such a dish also appears again under its class, so its first
					// match is found here.
					if (dr.Length > 0)
					{
						tn = new TreeNode("推荐菜", 0, 0);
						tn.Tag = "";

						//增加推荐菜菜谱节点
						for (int i = 0; i < dr.Length; i++)
						{
							// Leaf text is the name, three spaces, ￥ and SPrice; leaves use image
							// indexes 1 and 2, while category nodes use 0.
							tn1 = new TreeNode(dr[i]["MenuName"].ToString() + "   ￥" + dr[i]["SPrice"].ToString(), 1, 2);
							// The Tag packs fifteen fields separated by '|' in this order: MenuID,
							// MenuName, UnitName, SPrice, Stock, IsGuqing, IsStock, CPrice,
							// MPrice, Rate, PlaceID, ClassID, ClassName, UnitID, IsCompo; index 1
							// is read back as the name.
							tn1.Tag = dr[i]["MenuID"].ToString()
								+ "|" + dr[i]["MenuName"].ToString()
								+ "|" + dr[i]["UnitName"].ToString()
								+ "|" + dr[i]["SPrice"].ToString()
								+ "|" + dr[i]["Stock"].ToString()
								+ "|" + dr[i]["IsGuqing"].ToString()
								+ "|" + dr[i]["IsStock"].ToString()
								+ "|" + dr[i]["CPrice"].ToString()
								+ "|" + dr[i]["MPrice"].ToString()
								+ "|" + dr[i]["Rate"].ToString()
								+ "|" + dr[i]["PlaceID"].ToString()
								+ "|" + dr[i]["ClassID"].ToString()
								+ "|" + dr[i]["ClassName"].ToString()
								+ "|" + dr[i]["UnitID"].ToString()
								+ "|" + dr[i]["IsCompo"].ToString();
							// Prefix test on MenuID with ordinal, case-sensitive comparison:
							// menuId "12" matches "1203" but not "0120". Once a match is held,
							// later dishes never replace it.
							if (tnSelected == null && menuId.Trim().Length > 0)
							{
								if (dr[i]["MenuID"].ToString().Trim().Length >= menuId.Length)
								{
									if (dr[i]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
									{
										tnSelected = tn1;
									 
									}
								}
							}
							// If MenuID gave no match, the same prefix test runs on QueryID, so a
							// dish can be found by either code.
							if (tnSelected == null && menuId.Trim().Length > 0)
							{
								if (dr[i]["QueryID"].ToString().Trim().Length >= menuId.Length)
								{
									if (dr[i]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
									{
										tnSelected = tn1;
									}
								}
							}
							if (tnFirst == null)
							{
								tnFirst = tn1;
							}
							tn.Nodes.Add(tn1);
						}
						tvClass.Nodes.Add(tn);
					}


					// Set meals are the dishes of class 2, which the class query skipped.
					dr = dtMenuList.Select("ClassID=2");
					if (dr.Length > 0)
					{
						tn = new TreeNode("套餐", 0, 0);
						tn.Tag = "";

						//增加菜谱树节点
						for (int i = 0; i < dr.Length; i++)
						{
							tn1 = new TreeNode(dr[i]["MenuName"].ToString() + "   ￥" + dr[i]["SPrice"].ToString(), 1, 2);
							// Same field order as the other Tags, but the unit is fixed as "套",
							// SPrice fills the MPrice slot and UnitID is 0.
							tn1.Tag = dr[i]["MenuID"].ToString()
								+ "|" + dr[i]["MenuName"].ToString()
								+ "|套|" + dr[i]["SPrice"].ToString()
								+ "|" + dr[i]["Stock"].ToString()
								+ "|" + dr[i]["IsGuqing"].ToString()
								+ "|" + dr[i]["IsStock"].ToString()
								+ "|" + dr[i]["CPrice"].ToString()
								+ "|" + dr[i]["SPrice"].ToString()
								+ "|" + dr[i]["Rate"].ToString()
								+ "|" + dr[i]["PlaceID"].ToString()
								+ "|" + dr[i]["ClassID"].ToString()
								+ "|" + dr[i]["ClassName"].ToString()
								+ "|0|" + dr[i]["IsCompo"].ToString();
							if (tnSelected == null && menuId.Trim().Length > 0)
							{
								if (dr[i]["MenuID"].ToString().Trim().Length >= menuId.Length)
								{
									if (dr[i]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
									{
										tnSelected = tn1;
									}
								}
							}
							if (tnSelected == null && menuId.Trim().Length > 0)
							{
								if (dr[i]["QueryID"].ToString().Trim().Length >= menuId.Length)
								{
									if (dr[i]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
									{
										tnSelected = tn1;
									}
								}
							}
							if (tnFirst == null)
							{
								tnFirst = tn1;
							}
							tn.Nodes.Add(tn1);
						}
						tvClass.Nodes.Add(tn);
					}


					//获得一级菜谱编号
					DataRow[] drP = dtClass.Select("ClassID=ParentID");
					// Top-level classes are the rows whose ClassID equals their ParentID; each
					// becomes a root node.
					for (int p = 0; p < drP.Length; p++)
					{
						//增加菜谱树节点
						tn = new TreeNode(drP[p]["ClassName"].ToString(), 0, 0);
						// An empty Tag marks a category node; the Enter and OK checks reject a
						// node with an empty Tag, so only dishes can be added.
						tn.Tag = "";

						//获得二级菜谱大类编号
						dr = dtClass.Select("ParentID=" + drP[p]["ClassID"].ToString() + " AND ParentID<>ClassID");
						// A top class with subclasses gets three levels (class, subclass, dish);
						// one without subclasses holds its dishes directly. In the first case,
						// dishes filed directly under the top class itself are not listed.
						if (dr.Length > 0)
						{
							//循环增加二级菜谱树节点
							for (int i = 0; i < dr.Length; i++)
							{
								//增加菜谱树节点
								tn1 = new TreeNode(dr[i]["ClassName"].ToString(), 0, 0);
								tn1.Tag = "";

								//获得菜谱名称编号
								DataRow[] dr2 = dtMenuList.Select("ClassID=" + dr[i]["ClassID"].ToString() + "");

								//循环增加菜谱名称树节点
								for (int k = 0; k < dr2.Length; k++)
								{
									//增加菜谱树节点
									tn2 = new TreeNode(dr2[k]["MenuName"].ToString() + "   ￥" + dr2[k]["SPrice"].ToString(), 1, 2);
									tn2.Tag = dr2[k]["MenuID"].ToString()
										+ "|" + dr2[k]["MenuName"].ToString()
										+ "|" + dr2[k]["UnitName"].ToString()
										+ "|" + dr2[k]["SPrice"].ToString()
										+ "|" + dr2[k]["Stock"].ToString()
										+ "|" + dr2[k]["IsGuqing"].ToString()
										+ "|" + dr2[k]["IsStock"].ToString()
										+ "|" + dr2[k]["CPrice"].ToString()
										+ "|" + dr2[k]["MPrice"].ToString()
										+ "|" + dr2[k]["Rate"].ToString()
										+ "|" + dr2[k]["PlaceID"].ToString()
										+ "|" + dr2[k]["ClassID"].ToString()
										+ "|" + dr2[k]["ClassName"].ToString()
										+ "|" + dr2[k]["UnitID"].ToString()
										+ "|" + dr2[k]["IsCompo"].ToString();

									if (tnSelected == null && menuId.Trim().Length > 0)
									{
										if (dr2[k]["MenuID"].ToString().Trim().Length >= menuId.Length)
										{
											if (dr2[k]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
											{
												tnSelected = tn2;
											}
										}
									}
									if (tnSelected == null && menuId.Trim().Length > 0)
									{
										if (dr2[k]["QueryID"].ToString().Trim().Length >= menuId.Length)
										{
											if (dr2[k]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
											{
												tnSelected = tn2;
											}
										}
									}
									if (tnFirst == null)
									{
										tnFirst = tn2;
									}
									//增加到菜谱树节点菜谱树菜谱节点中
									tn1.Nodes.Add(tn2);
								}

								//增加到菜谱树节点菜谱树菜谱大类节点中
								tn.Nodes.Add(tn1);
							}
						}
						else
						{
							//获得一级菜谱大类编号
							dr = dtMenuList.Select("ClassID=" + drP[p]["ClassID"].ToString() + "");

							//循环增加菜谱名称树节点
							for (int k = 0; k < dr.Length; k++)
							{
								//增加菜谱树节点
								tn2 = new TreeNode(dr[k]["MenuName"].ToString() + "   ￥" + dr[k]["SPrice"].ToString(), 1, 2);
								tn2.Tag = dr[k]["MenuID"].ToString()
									+ "|" + dr[k]["MenuName"].ToString()
									+ "|" + dr[k]["UnitName"].ToString()
									+ "|" + dr[k]["SPrice"].ToString()
									+ "|" + dr[k]["Stock"].ToString()
									+ "|" + dr[k]["IsGuqing"].ToString()
									+ "|" + dr[k]["IsStock"].ToString()
									+ "|" + dr[k]["CPrice"].ToString()
									+ "|" + dr[k]["MPrice"].ToString()
									+ "|" + dr[k]["Rate"].ToString()
									+ "|" + dr[k]["PlaceID"].ToString()
									+ "|" + dr[k]["ClassID"].ToString()
									+ "|" + dr[k]["ClassName"].ToString()
									+ "|" + dr[k]["UnitID"].ToString()
									+ "|" + dr[k]["IsCompo"].ToString();

								if (tnSelected == null && menuId.Trim().Length > 0)
								{
									if (dr[k]["MenuID"].ToString().Trim().Length >= menuId.Length)
									{
										if (dr[k]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
										{
											tnSelected = tn2;
										}
									}
								}
								if (tnSelected == null && menuId.Trim().Length > 0)
								{
									if (dr[k]["QueryID"].ToString().Trim().Length >= menuId.Length)
									{
										if (dr[k]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
										{
											tnSelected = tn2;
										}
									}
								}
								if (tnFirst == null)
								{
									tnFirst = tn2;
								}
								//增加到菜谱树节点菜谱树菜谱节点中
								tn.Nodes.Add(tn2);
							}
						}

						tvClass.Nodes.Add(tn);


						// The selection is applied after each top-level class is added, so txtMenu
						// is rewritten on every pass. Once a match exists it is kept; until then
						// txtMenu is cleared. With no top-level classes this block never runs, so
						// a match in the recommended or set-meal branch is not selected.
						if (tnSelected != null)
						{
							tvClass.SelectedNode = tnSelected;

							// Field 1 of the packed Tag is MenuName.
							string[] arrMenuInfo = tnSelected.Tag.ToString().Split('|');
							txtMenu.Text = arrMenuInfo[1];
						}
						else
						{
							txtMenu.Text = "";
						}
					}
				}
				// Focus returns to txtID so typing can continue after the reload.
				txtID.Focus();
			}
			catch (Exception err)
			{

				throw err;
			}
		}

		/// <summary>
		/// Every change to the typed ID reruns GetMenuList, which queries the database again;
		/// errors from it are shown in a message box here.
		/// </summary>
		private void txtID_TextChanged(object sender, EventArgs e)
		{
		 
			try
			{
				pnlNum.Visible = false;
				// While strFlag equals 1, the reload is skipped.
				if (strFlag == 1)
				{
					
					return;
				}
				GetMenuList(txtID.Text);
			}
			catch (Exception err)
			{
			 
				MessageBox.Show(err.Message);
			}
		}


		/// <summary>
		/// Up (38) and Down (40) move the highlighted grid row without leaving txtID, and Enter
		/// (13) passes focus to txtNum. Handled is set so the arrows do not move the caret, and
		/// reselecting all of txtID lets the next keystroke replace the typed ID.
		/// </summary>
		private void txtID_KeyDown(object sender, KeyEventArgs e)
		{
			pnlNum.Visible = false;
			if (tabMenu.SelectedIndex == 0)
			{
				if (gvList.Rows.Count > 0)
				{
					if (e.KeyValue == 38)//上箭头
					{
						if (gvList.SelectedRows[0].Index > 0)
						{
							gvList.Rows[gvList.SelectedRows[0].Index - 1].Selected = true;
							txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
						}
						e.Handled = true;
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
					}
					else if (e.KeyValue == 40)//下箭头
					{
						// Down stops at the last row: with 5 rows and index 4 selected, 5 > 5
						// fails and the selection stays.
						if (gvList.Rows.Count > gvList.SelectedRows[0].Index + 1)
						{
							gvList.Rows[gvList.SelectedRows[0].Index + 1].Selected = true;
							txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
						}
						e.Handled = true;
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
					}
					else if (e.KeyValue == 13) //回车
					{
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
					}
				}
			}
			else
			{
				// In tree mode the arrows only keep focus and the text selection in txtID; the
				// tree selection is not moved from here.
				if (e.KeyValue == 38)//上箭头
				{
					e.Handled = true;
					txtID.Focus();
					txtID.Select(0, txtID.Text.Length);

				}
				else if (e.KeyValue == 40)//下箭头
				{
					e.Handled = true;
					txtID.Focus();
					txtID.Select(0, txtID.Text.Length);
				}
				else if (e.KeyValue == 13) //回车
				{
					txtNum.Focus();
					txtNum.Select(0, txtNum.Text.Length);
				}
			}
		}

		/// <summary>
		/// Enter in the grid moves on to the quantity box; with an empty grid, any key sends focus
		/// back to txtID.
		/// </summary>
		private void gvList_KeyDown(object sender, KeyEventArgs e)
		{
			pnlNum.Visible = false;
			if (gvList.Rows.Count > 0)
			{
				if (e.KeyValue == 13)
				{
					 
					txtNum.Focus();
					txtNum.Select(0, txtNum.Text.Length);
				}
			}
			else
			{
				txtID.Focus();
				txtID.Select(0, txtID.Text.Length);
			}
		}

		/// <summary>
		/// A click copies the current row's name to txtMenu and returns focus to txtID, so typing
		/// can go on at once.
		/// </summary>
		private void gvList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			{
				pnlNum.Visible = false;
				if (gvList.CurrentRow != null)
					txtMenu.Text = gvList.CurrentRow.Cells["MenuName0"].Value.ToString();
				txtID.Focus();
				txtID.Select(0, txtID.Text.Length);
			}
		}

		/// <summary>
		/// Double-clicking opens pnlNum in add mode: Tag "1" tells btnAdd_Click to read txtNumP as
		/// a quantity, which is prefilled with 1 and selected for overwriting.
		/// </summary>
		private void gvList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			pnlNum.Visible = true;
			btnAdd.Text = "增加";
			lbNumP.Text = "数量";
			txtNumP.Text = "1";
			btnAdd.Tag = "1";
			txtNumP.Focus();
			txtNumP.Select(0, txtNumP.Text.Length);

		}

		/// <summary>
		/// Enter adds the highlighted item after validation; Up returns focus to txtID, and on tab
		/// 0 Down also moves the grid selection one row.
		/// </summary>
		private void txtNum_KeyDown(object sender, KeyEventArgs e)
		{
			pnlNum.Visible = false;
			if (tabMenu.SelectedIndex == 0)
			{

				if (e.KeyValue == 38)//上箭头
				{
					e.Handled = true;
					txtID.Focus();
					txtID.Select(0, txtID.Text.Length);

				}
				else if (e.KeyValue == 40)//下箭头
				{
					// SelectedRows.Count is checked first, so Down with no selected row only moves
					// focus.
					if (gvList.SelectedRows.Count > 0 && gvList.Rows.Count > gvList.SelectedRows[0].Index + 1)
					{
						gvList.Rows[gvList.SelectedRows[0].Index + 1].Selected = true;
						txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
					}
					e.Handled = true;
					txtID.Focus();
					txtID.Select(0, txtID.Text.Length);
				}
				else if (e.KeyValue == 13)//回车
				{
					// Checks run in order, each refocusing the control to correct: no rows, no
					// current row, blank quantity, then a quantity that is not a positive decimal
					// in the current culture, e.g. "0", "-2" or "abc".
					if (gvList.Rows.Count == 0)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
					}
					else if (gvList.CurrentRow == null)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
					}
					else if (txtNum.Text.Trim() == "")
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
					}
					else if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
					}
					
					else
					{
						AddConsum();
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
					}
				}
			}
			else
			{
				if (e.KeyValue == 38)//上箭头
				{
					e.Handled = true;
					txtID.Focus();
					txtID.Select(0, txtID.Text.Length);

				}
				else if (e.KeyValue == 40)//下箭头
				{
					// In tree mode, Down is swallowed and focus stays in txtNum.
					e.Handled = true;
				}
				else if (e.KeyValue == 13) //回车
				{
					if (tvClass.Nodes.Count == 0)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (tvClass.SelectedNode == null)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (tvClass.SelectedNode.Tag.ToString().Trim() == "")
					{
						// An empty Tag means a class node was chosen rather than a dish, so
						// nothing is added.
						ShowMessge(1, "请正确选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (txtNum.Text.Trim() == "")
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
						return;
					}
					else if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
						return;
					}

					// Focus goes back to txtID with its text selected, ready for the next item.
					AddConsum();
					txtID.Focus();
					txtID.Select(0, txtID.Text.Length);
					 
				}

			}
		}
		/// <summary>
		/// Acts on pnlNum by btnAdd.Tag: "1" validates txtNumP as a quantity and calls AddConsum;
		/// "3" treats it as a deposit amount and adds it to the table. After either branch, or for
		/// any other tag, zhaoLing is called, the popup closes and focus returns to txtID.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{

			if (btnAdd.Tag.ToString() == "1")
			{
				if (txtNumP.Text.Trim() == "")
				{
					ShowMessge(1, "请正确输入要增加的商品数量！");
					txtNumP.Focus();
					txtNumP.Select(0, txtNumP.Text.Length);
					return;
				}
				else if (Convert.ToDecimal(txtNumP.Text) <= 0)
				{
					ShowMessge(1, "请正确输入要增加的商品数量！");
					txtNumP.Focus();
					txtNumP.Select(0, txtNumP.Text.Length);
					return;
				}
				AddConsum();
			}
			else if (btnAdd.Tag.ToString() == "3")
			{
				if (txtNumP.Text.Trim() == "")
				{
					ShowMessge(1, "请正确输入要押金金额！");
					txtNumP.Focus();
					txtNumP.Select(0, txtNumP.Text.Length);
					return;
				}
				else if (Convert.ToDecimal(txtNumP.Text) <= 0)
				{
					ShowMessge(1, "请正确输入要押金金额！");
					txtNumP.Focus();
					txtNumP.Select(0, txtNumP.Text.Length);
					return;
				}

				// The amount enters the SQL in invariant form, so the decimal separator is always
				// '.': 50.5 is written "50.5" even where the current culture shows "50,5".
				string depositAmount = Convert.ToDecimal(txtNumP.Text).ToString(CultureInfo.InvariantCulture);

				// When gvMain already has rows, only Deposit grows; otherwise the table is also
				// set to TableState 2 with Amount 0 and CheckInTime set to now. Quotes in the
				// table ID are doubled.
				if (gvMain.Rows.Count > 0)
				{
					b = "UPDATE TBTableList SET Deposit=Deposit+"
						+ depositAmount
						+ " WHERE TableID='"
						+ txtTable.Text.Replace("'", "''")
						+ "'";
					SqlHelper.ExecuteNonQuery(CommandType.Text, b);
				}
				else
				{
					b = "UPDATE TBTableList SET TableState=2,Amount=0,CheckInTime='"
						+ DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
						+ "',Deposit=Deposit+"
						+ depositAmount
						+ " WHERE TableID='"
						+ txtTable.Text.Replace("'", "''")
						+ "'";
					SqlHelper.ExecuteNonQuery(CommandType.Text, b);
				}
				// txtYajin shows the running total to one decimal, e.g. "100.0" plus 12.34 gives
				// "112.3"; its current text is parsed first, so it must hold a number.
				txtYajin.Text = (Convert.ToDecimal(Convert.ToDecimal(txtYajin.Text) + Convert.ToDecimal(txtNumP.Text))).ToString("0.0");
				ShowMessge(1, "押金抵押成功！");
			}
			zhaoLing();
			pnlNum.Visible = false;
			txtID.Focus();
			txtID.Select(0, txtID.Text.Length);
		}

		/// <summary>
		/// Errors from validation or AddConsum are reported through ShowMessge instead of leaving
		/// the click handler.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				CheckAddConsum();
			}
			catch (Exception err)
			{
				ShowMessge(1, err.Message);
			}
		}

		/// <summary>
		/// Runs the same checks as Enter in txtNum, chosen by tab: a grid row and quantity on tab
		/// 0, a dish node (non-empty Tag) and quantity otherwise. Unlike the Enter path, focus is
		/// not moved back to txtID after AddConsum. Exceptions are rethrown to btnOK_Click.
		/// </summary>
		private void CheckAddConsum()
		{
			try
			{
				pnlNum.Visible = false;
				if (tabMenu.SelectedIndex == 0)
				{
					if (gvList.Rows.Count == 0)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (gvList.CurrentRow == null)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (txtNum.Text.Trim() == "")
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
						return;
					}
					else if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
						return;
					}

					AddConsum();
				}
				else
				{
					if (tvClass.Nodes.Count == 0)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (tvClass.SelectedNode == null)
					{
						ShowMessge(1, "请选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (tvClass.SelectedNode.Tag.ToString().Trim() == "")
					{
						ShowMessge(1, "请正确选择要增加的商品信息！");
						txtID.Focus();
						txtID.Select(0, txtID.Text.Length);
						return;
					}
					else if (txtNum.Text.Trim() == "")
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
						return;
					}
					else if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
					{
						ShowMessge(1, "请正确输入要增加的商品数量！");
						txtNum.Focus();
						txtNum.Select(0, txtNum.Text.Length);
						return;
					}

					AddConsum();
					 
				}
			}
			catch (Exception err)
			{ 

				throw err;
			}
		}
	}
}
