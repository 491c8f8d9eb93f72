/*
 * Lists rows from a Vouchers table, filtered by a title substring, and writes the chosen row's
 * layout and field settings back into Vouchers and its item table. Addlist fills the list on load,
 * when the query button is clicked or when Enter is pressed in the filter box. Selecting a row
 * copies its title into the filter box and enables cbTaoDa only for three item tables.
 * btQueDing_Click resolves a second database from txtZHangHao and numNianDu through clsGongJu and
 * connects to it with clsConn, reusing the main server credentials. It reads the voucher and its
 * item rows there and runs one UPDATE per row through modMain.clsCN. All SQL is built by
 * concatenation, and SqlText doubles quotes in text values.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
namespace PRIVILIX
{
	public class frmGongJu : System.Windows.Forms.Form
	{
		
		#region " Windows 窗体设计器生成的代码 "
		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Load is attached before InitializeComponent, but it only fires when the form is first
		/// shown, so the handler always finds every control created.
		/// </summary>
		public frmGongJu()
		{
			Load += new System.EventHandler(frmGongJu_Load);
			InitializeComponent();
		}
		
		//Form 重写 Dispose，以清理组件列表。
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!(components == null))
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Windows 窗体设计器所必需的
		
		//注意: 以下过程是 Windows 窗体设计器所必需的
		//可以使用 Windows 窗体设计器修改此过程。
		//不要使用代码编辑器修改此过程。
		private System.Windows.Forms.GroupBox _GroupBox1;
		
		internal virtual System.Windows.Forms.GroupBox GroupBox1
		{
			get {return _GroupBox1;}
			set {_GroupBox1 = value;}
		}
		private System.Windows.Forms.Label _lbMsg;
		
		internal virtual System.Windows.Forms.Label lbMsg
		{
			get {return _lbMsg;}
			set {_lbMsg = value;}
		}
		private System.Windows.Forms.Button _btQuXiao;
		
		internal virtual System.Windows.Forms.Button btQuXiao
		{
			get {return _btQuXiao;}
			// Each event-bearing property setter detaches the handler from the old control and
			// attaches it to the new one, so the handler follows whichever control is assigned; a
			// freshly created delegate still removes the old subscription because delegates
			// compare by target and method.
			set
			{
				EventHandler value1 = new EventHandler(btQuXiao_Click);
				if (_btQuXiao != null)
				{
					_btQuXiao.Click -= value1;
				}
				_btQuXiao = value;
				if (_btQuXiao != null)
				{
					_btQuXiao.Click += value1;
				}
			}
		}
		private System.Windows.Forms.Button _btQueDing;
		
		internal virtual System.Windows.Forms.Button btQueDing
		{
			get {return _btQueDing;}
			set
			{
				EventHandler value1 = new EventHandler(btQueDing_Click);
				if (_btQueDing != null)
				{
					_btQueDing.Click -= value1;
				}
				_btQueDing = value;
				if (_btQueDing != null)
				{
					_btQueDing.Click += value1;
				}
			}
		}
		private System.Windows.Forms.Button _btHelp;
		
		internal virtual System.Windows.Forms.Button btHelp
		{
			get {return _btHelp;}
			set
			{
				EventHandler value1 = new EventHandler(btHelp_Click);
				if (_btHelp != null)
				{
					_btHelp.Click -= value1;
				}
				_btHelp = value;
				if (_btHelp != null)
				{
					_btHelp.Click += value1;
				}
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox2;
		
		internal virtual System.Windows.Forms.GroupBox GroupBox2
		{
			get {return _GroupBox2;}
			set {_GroupBox2 = value;}
		}
		private System.Windows.Forms.Button _btBrow;
		
		internal virtual System.Windows.Forms.Button btBrow
		{
			get {return _btBrow;}
			set
			{
				EventHandler value1 = new EventHandler(btBrow_Click);
				if (_btBrow != null)
				{
					_btBrow.Click -= value1;
				}
				_btBrow = value;
				if (_btBrow != null)
				{
					_btBrow.Click += value1;
				}
			}
		}
		private System.Windows.Forms.TextBox _txtBiaoTi;
		
		internal virtual System.Windows.Forms.TextBox txtBiaoTi
		{
			get {return _txtBiaoTi;}
			set
			{
				KeyEventHandler value1 = new KeyEventHandler(txtBiaoTi_KeyUp);
				if (_txtBiaoTi != null)
				{
					_txtBiaoTi.KeyUp -= value1;
				}
				_txtBiaoTi = value;
				if (_txtBiaoTi != null)
				{
					_txtBiaoTi.KeyUp += value1;
				}
			}
		}
		private System.Windows.Forms.Label _Label2;
		
		internal virtual System.Windows.Forms.Label Label2
		{
			get {return _Label2;}
			set {_Label2 = value;}
		}
		private System.Windows.Forms.GroupBox _GroupBox3;
		
		internal virtual System.Windows.Forms.GroupBox GroupBox3
		{
			get {return _GroupBox3;}
			set {_GroupBox3 = value;}
		}
		private System.Windows.Forms.Label _Label1;
		
		internal virtual System.Windows.Forms.Label Label1
		{
			get {return _Label1;}
			set {_Label1 = value;}
		}
		private System.Windows.Forms.Label _Label3;
		
		internal virtual System.Windows.Forms.Label Label3
		{
			get {return _Label3;}
			set {_Label3 = value;}
		}
		private System.Windows.Forms.TextBox _txtZHangHao;
		
		internal virtual System.Windows.Forms.TextBox txtZHangHao
		{
			get {return _txtZHangHao;}
			set {_txtZHangHao = value;}
		}
		private System.Windows.Forms.NumericUpDown _numNianDu;
		
		internal virtual System.Windows.Forms.NumericUpDown numNianDu
		{
			get {return _numNianDu;}
			set {_numNianDu = value;}
		}
		private System.Windows.Forms.ListView _lvDanJu;
		
		internal virtual System.Windows.Forms.ListView lvDanJu
		{
			get {return _lvDanJu;}
			set
			{
				EventHandler value1 = new EventHandler(lvDanJu_SelectedIndexChanged);
				if (_lvDanJu != null)
				{
					_lvDanJu.SelectedIndexChanged -= value1;
				}
				_lvDanJu = value;
				if (_lvDanJu != null)
				{
					_lvDanJu.SelectedIndexChanged += value1;
				}
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox4;
		
		internal virtual System.Windows.Forms.GroupBox GroupBox4
		{
			get {return _GroupBox4;}
			set {_GroupBox4 = value;}
		}
		private System.Windows.Forms.CheckBox _cbBiaoTi;
		
		internal virtual System.Windows.Forms.CheckBox cbBiaoTi
		{
			get {return _cbBiaoTi;}
			set {_cbBiaoTi = value;}
		}
		private System.Windows.Forms.CheckBox _cbBiaoTou;
		
		internal virtual System.Windows.Forms.CheckBox cbBiaoTou
		{
			get {return _cbBiaoTou;}
			set {_cbBiaoTou = value;}
		}
		private System.Windows.Forms.CheckBox _cbTaoDa;
		
		internal virtual System.Windows.Forms.CheckBox cbTaoDa
		{
			get {return _cbTaoDa;}
			set {_cbTaoDa = value;}
		}
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmGongJu));
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.lbMsg = new System.Windows.Forms.Label();
			this.btQuXiao = new System.Windows.Forms.Button();
			this.btQueDing = new System.Windows.Forms.Button();
			this.btHelp = new System.Windows.Forms.Button();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.lvDanJu = new System.Windows.Forms.ListView();
			this.btBrow = new System.Windows.Forms.Button();
			this.txtBiaoTi = new System.Windows.Forms.TextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.numNianDu = new System.Windows.Forms.NumericUpDown();
			this.txtZHangHao = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.cbTaoDa = new System.Windows.Forms.CheckBox();
			this.cbBiaoTou = new System.Windows.Forms.CheckBox();
			this.cbBiaoTi = new System.Windows.Forms.CheckBox();
			this.GroupBox2.SuspendLayout();
			this.GroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) this.numNianDu).BeginInit();
			this.GroupBox4.SuspendLayout();
			this.SuspendLayout();
			//
			//GroupBox1
			//
			this.GroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.GroupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.GroupBox1.Location = new System.Drawing.Point(8, 456);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(536, 8);
			this.GroupBox1.TabIndex = 3;
			this.GroupBox1.TabStop = false;
			//
			//lbMsg
			//
			this.lbMsg.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbMsg.Location = new System.Drawing.Point(8, 440);
			this.lbMsg.Name = "lbMsg";
			this.lbMsg.Size = new System.Drawing.Size(536, 16);
			this.lbMsg.TabIndex = 2;
			//
			//btQuXiao
			//
			this.btQuXiao.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btQuXiao.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btQuXiao.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btQuXiao.Location = new System.Drawing.Point(288, 472);
			this.btQuXiao.Name = "btQuXiao";
			this.btQuXiao.Size = new System.Drawing.Size(80, 24);
			this.btQuXiao.TabIndex = 5;
			this.btQuXiao.Text = "关 闭(&X)";
			//
			//btQueDing
			//
			this.btQueDing.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btQueDing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btQueDing.Location = new System.Drawing.Point(176, 472);
			this.btQueDing.Name = "btQueDing";
			this.btQueDing.Size = new System.Drawing.Size(80, 24);
			this.btQueDing.TabIndex = 4;
			this.btQueDing.Text = "确 定(&E)";
			//
			//btHelp
			//
			this.btHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btHelp.Location = new System.Drawing.Point(8, 472);
			this.btHelp.Name = "btHelp";
			this.btHelp.Size = new System.Drawing.Size(80, 24);
			this.btHelp.TabIndex = 6;
			this.btHelp.Text = "帮 助(&H)";
			//
			//GroupBox2
			//
			this.GroupBox2.Controls.Add(this.lvDanJu);
			this.GroupBox2.Controls.Add(this.btBrow);
			this.GroupBox2.Controls.Add(this.txtBiaoTi);
			this.GroupBox2.Controls.Add(this.Label2);
			this.GroupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GroupBox2.Location = new System.Drawing.Point(8, 8);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(536, 296);
			this.GroupBox2.TabIndex = 0;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "选择单据名称";
			//
			//lvDanJu
			//
			this.lvDanJu.FullRowSelect = true;
			this.lvDanJu.Location = new System.Drawing.Point(16, 64);
			this.lvDanJu.Name = "lvDanJu";
			this.lvDanJu.Size = new System.Drawing.Size(504, 224);
			this.lvDanJu.TabIndex = 3;
			//
			//btBrow
			//
			this.btBrow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btBrow.Location = new System.Drawing.Point(424, 32);
			this.btBrow.Name = "btBrow";
			this.btBrow.Size = new System.Drawing.Size(72, 24);
			this.btBrow.TabIndex = 2;
			this.btBrow.Text = "查 询(&B)";
			//
			//txtBiaoTi
			//
			this.txtBiaoTi.Location = new System.Drawing.Point(88, 32);
			this.txtBiaoTi.Name = "txtBiaoTi";
			this.txtBiaoTi.Size = new System.Drawing.Size(328, 21);
			this.txtBiaoTi.TabIndex = 1;
			this.txtBiaoTi.Text = "";
			//
			//Label2
			//
			this.Label2.Location = new System.Drawing.Point(16, 32);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(104, 16);
			this.Label2.TabIndex = 0;
			this.Label2.Text = "单据标题：";
			//
			//GroupBox3
			//
			this.GroupBox3.Controls.Add(this.numNianDu);
			this.GroupBox3.Controls.Add(this.txtZHangHao);
			this.GroupBox3.Controls.Add(this.Label1);
			this.GroupBox3.Controls.Add(this.Label3);
			this.GroupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GroupBox3.Location = new System.Drawing.Point(8, 320);
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.Size = new System.Drawing.Size(232, 112);
			this.GroupBox3.TabIndex = 1;
			this.GroupBox3.TabStop = false;
			this.GroupBox3.Text = "帐套依据";
			//
			//numNianDu
			//
			this.numNianDu.Location = new System.Drawing.Point(104, 64);
			this.numNianDu.Maximum = new decimal(new int[] {2020, 0, 0, 0});
			this.numNianDu.Minimum = new decimal(new int[] {1999, 0, 0, 0});
			this.numNianDu.Name = "numNianDu";
			this.numNianDu.Size = new System.Drawing.Size(112, 21);
			this.numNianDu.TabIndex = 3;
			this.numNianDu.Value = new decimal(new int[] {2006, 0, 0, 0});
			//
			//txtZHangHao
			//
			this.txtZHangHao.Location = new System.Drawing.Point(104, 32);
			this.txtZHangHao.Name = "txtZHangHao";
			this.txtZHangHao.Size = new System.Drawing.Size(112, 21);
			this.txtZHangHao.TabIndex = 1;
			this.txtZHangHao.Text = "999";
			//
			//Label1
			//
			this.Label1.Location = new System.Drawing.Point(24, 64);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(96, 16);
			this.Label1.TabIndex = 2;
			this.Label1.Text = "会计年度(&Y)：";
			//
			//Label3
			//
			this.Label3.Location = new System.Drawing.Point(24, 32);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(88, 16);
			this.Label3.TabIndex = 0;
			this.Label3.Text = "账套号(&A)：";
			//
			//GroupBox4
			//
			this.GroupBox4.Controls.Add(this.cbTaoDa);
			this.GroupBox4.Controls.Add(this.cbBiaoTou);
			this.GroupBox4.Controls.Add(this.cbBiaoTi);
			this.GroupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GroupBox4.Location = new System.Drawing.Point(264, 320);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(280, 112);
			this.GroupBox4.TabIndex = 7;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "选项";
			//
			//cbTaoDa
			//
			this.cbTaoDa.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbTaoDa.Location = new System.Drawing.Point(24, 80);
			this.cbTaoDa.Name = "cbTaoDa";
			this.cbTaoDa.Size = new System.Drawing.Size(200, 24);
			this.cbTaoDa.TabIndex = 2;
			this.cbTaoDa.Text = "套打单据设计";
			//
			//cbBiaoTou
			//
			this.cbBiaoTou.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbBiaoTou.Location = new System.Drawing.Point(24, 56);
			this.cbBiaoTou.Name = "cbBiaoTou";
			this.cbBiaoTou.Size = new System.Drawing.Size(200, 24);
			this.cbBiaoTou.TabIndex = 1;
			this.cbBiaoTou.Text = "还原单据表头、表体字段名称";
			//
			//cbBiaoTi
			//
			this.cbBiaoTi.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbBiaoTi.Location = new System.Drawing.Point(24, 32);
			this.cbBiaoTi.Name = "cbBiaoTi";
			this.cbBiaoTi.Size = new System.Drawing.Size(168, 24);
			this.cbBiaoTi.TabIndex = 0;
			this.cbBiaoTi.Text = "还原单据标题名称";
			//
			//frmGongJu
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btQuXiao;
			this.ClientSize = new System.Drawing.Size(554, 504);
			this.Controls.Add(this.GroupBox4);
			this.Controls.Add(this.GroupBox3);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.btHelp);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.lbMsg);
			this.Controls.Add(this.btQuXiao);
			this.Controls.Add(this.btQueDing);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon) resources.GetObject("$this.Icon"));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGongJu";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "最大单据号校对工具";
			this.GroupBox2.ResumeLayout(false);
			this.GroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) this.numNianDu).EndInit();
			this.GroupBox4.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		#endregion
		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, for example
		/// ab'c becomes ab''c; null passes through, and null concatenated into a string adds
		/// nothing.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		
		private void frmGongJu_Load(object sender, System.EventArgs e)
		{
			// Maximum is raised before Value is set, because NumericUpDown throws when Value is
			// set above Maximum.
			numNianDu.Maximum = DateTime.Now.Year;
			numNianDu.Value = DateTime.Now.Year;
			
			Text = Application.ProductName;
			// Columns show only in Details view; their order must match the subitem order in
			// Addlist, because other handlers read the number at index 1 and the table at index 3.
			lvDanJu.View = System.Windows.Forms.View.Details;
			lvDanJu.Columns.Add("单据标题", 200, HorizontalAlignment.Left);
			lvDanJu.Columns.Add("编号", 70, HorizontalAlignment.Left);
			lvDanJu.Columns.Add("模块", 70, HorizontalAlignment.Right);
			lvDanJu.Columns.Add("对应表", 120, HorizontalAlignment.Right);
			
			Addlist("");
		}
		private void Addlist(string TiaoJian)
		{
			string SQLString;
			SqlConnection Myconn;
			
			lvDanJu.Items.Clear();
			
			// An empty filter adds no WHERE clause and lists every row; otherwise the text becomes
			// a substring match, so abc gives WHERE cCardName LIKE '%abc%'. SqlText escapes only
			// quotes, so % and _ typed by the user still act as wildcards.
			if (TiaoJian != "")
			{
				TiaoJian = " WHERE cCardName LIKE '%" + SqlText(TiaoJian) + "%'";
			}
			
			SQLString = "SELECT cCardName, CardNumber, AppName, ItemTblName FROM Vouchers " + TiaoJian + " ORDER BY cCardName";
			// Reads come from the main connection in modMain.clsCN, which is closed once the
			// reader is done.
			Myconn = modMain.clsCN.ConnSQL();
			SqlDataReader MyDR = modMain.clsCN.GetDR(SQLString, Myconn);
			while (MyDR.Read())
			{
				ListViewItem tmplv = new ListViewItem();
				tmplv.Text = Strings.Trim(MyDR["cCardName"].ToString());
				tmplv.SubItems.Add(Strings.Trim(MyDR["CardNumber"].ToString())); //编号
				tmplv.SubItems.Add(Strings.Trim(MyDR["AppName"].ToString())); //模块
				tmplv.SubItems.Add(Strings.Trim(MyDR["ItemTblName"].ToString())); //对应表
				lvDanJu.Items.Add(tmplv);
			}
			MyDR.Close();
			Myconn.Close();
		}
		/// <summary>
		/// btQuXiao is also the form's CancelButton, so pressing Esc clicks it and ends up here.
		/// </summary>
		private void btQuXiao_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		private void btBrow_Click(object sender, System.EventArgs e)
		{
			Addlist(txtBiaoTi.Text);
		}
		
		private void lvDanJu_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// SelectedIndexChanged also fires when the selection is cleared; SelectedItems[0]
				// then throws, and the catch returns without touching cbTaoDa.
				txtBiaoTi.Text = lvDanJu.SelectedItems[0].Text;
			}
			catch (Exception)
			{
				return;
			}
			
			// Only these three item tables allow cbTaoDa; for any other table it is disabled and
			// also unchecked, so btQueDing_Click will not add the PRN suffix.
			string Ftype = lvDanJu.SelectedItems[0].SubItems[3].Text;
			if (Ftype == "InvoiceItem_sal" || Ftype == "InvoiceItema" || Ftype == "KCHSItem")
			{
				//销货发票
				cbTaoDa.Enabled = true;
			}
			else
			{
				cbTaoDa.Enabled = false;
				cbTaoDa.Checked = false;
			}
		}
		
		private void btQueDing_Click(object sender, System.EventArgs e)
		{
			string SqlStr, FieldLen, maxShowLen, numPoint, COX, COY, tabidx, NeedSum;
			string VWidth = null, CardName = null, VHeight = null, BodyT = null, BodyL = null, BodyW = null, BodyH = null;
			string CardNum, ClassFY;
			string CardItemNum, CardItemName, CanNotSelect, SHowIt;
			
			// The checks run in order: a selected row, a non-blank txtZHangHao, a resolvable
			// database name, then a working connection. Each failure shows the error colour,
			// focuses a control and returns before any statement runs.
			if (lvDanJu.SelectedItems.Count == 0)
			{
				lbMsg.ForeColor = modMain.ErrColor;
				lbMsg.Text = "请选择单据标题。";
				lvDanJu.Focus();
				return;
			}
			
			if (Strings.Trim(txtZHangHao.Text) == "")
			{
				lbMsg.ForeColor = modMain.ErrColor;
				lbMsg.Text = "请录入账套号！";
				txtZHangHao.Focus();
				return;
			}
			
			// The number column is the key in every following SELECT and UPDATE, as CardNumber in
			// Vouchers and CardNum in the item table.
			CardNum = lvDanJu.SelectedItems[0].SubItems[1].Text;
			
			ClassFY = lvDanJu.SelectedItems[0].SubItems[3].Text;
			// With cbTaoDa checked the table name gets a PRN suffix, so KCHSItem becomes
			// KCHSItemPRN; the name goes unquoted into FROM and UPDATE.
			if (cbTaoDa.Checked)
			{
				ClassFY = ClassFY + "PRN";
			}
			clsGongJu.clsGongJu myGJ = new clsGongJu.clsGongJu();
			string getNDBN = myGJ.GetTongDBName(false, Strings.Trim(txtZHangHao.Text), Convert.ToInt32(numNianDu.Value));
			// An empty name is treated as failure, and the reason is taken from myGJ.ErrMsg.
			if (getNDBN == "")
			{
				lbMsg.ForeColor = modMain.ErrColor;
				lbMsg.Text = "录入的帐套号或会计年度错误。" + myGJ.ErrMsg;
				txtZHangHao.Focus();
				return;
			}
			
			// Server, user and password are copied from the main connection, so only the database
			// name differs from it.
			clsConn.clsConn MyConn = new clsConn.clsConn();
			SqlConnection SQLyz;
			MyConn.DBServer = modMain.clsCN.DBServer;
			MyConn.DBUser = modMain.clsCN.DBUser;
			MyConn.DBPass = modMain.clsCN.DBPass;
			MyConn.DBName = myGJ.GetTongDBName(false, Strings.Trim(txtZHangHao.Text), Convert.ToInt32(numNianDu.Value));
			if (MyConn.DBName == "")
			{
				lbMsg.ForeColor = modMain.ErrColor;
				lbMsg.Text = "录入的帐套号或会计年度错误。" + myGJ.ErrMsg;
				txtZHangHao.Focus();
				return;
			}
			
			SQLyz = MyConn.ConnSQL();
			// A null connection counts as failure, with the reason taken from MyConn.ErrMsg.
			if (SQLyz == null)
			{
				lbMsg.ForeColor = modMain.ErrColor;
				lbMsg.Text = "录入的帐套号或会计年度错误。" + MyConn.ErrMsg;
				txtZHangHao.Focus();
				return;
			}
			
			lbMsg.ForeColor = modMain.OKColor;
			lbMsg.Text = "正在处理...";
			// Refresh paints the message at once, because the handler blocks the UI thread until
			// every update is done.
			lbMsg.Refresh();
			//---还原单据标题
			SqlStr = "SELECT cCardName, VoucherWidth, VoucherHeight, BodyTop, BodyLeft, BodyWidth, BodyHeight FROM Vouchers WHERE CardNumber = '" + SqlText(CardNum) + "'";
			// Only the first matching row is read; the layout values are numbers and are later
			// written without quotes.
			SqlDataReader MyDR = MyConn.GetDR(SqlStr, SQLyz);
			if (MyDR.Read())
			{
				CardName = Strings.Trim(MyDR["cCardName"].ToString());
				VWidth = Strings.Trim(MyDR["VoucherWidth"].ToString());
				VHeight = Strings.Trim(MyDR["VoucherHeight"].ToString());
				BodyT = Strings.Trim(MyDR["BodyTop"].ToString());
				BodyL = Strings.Trim(MyDR["BodyLeft"].ToString());
				BodyW = Strings.Trim(MyDR["BodyWidth"].ToString());
				BodyH = Strings.Trim(MyDR["BodyHeight"].ToString());
			}
			MyDR.Close();
			
			SqlStr = "UPDATE Vouchers SET VoucherWidth = " + VWidth + ", VoucherHeight = " + VHeight + ", BodyTop = " + BodyT + ", BodyLeft = " + BodyL + ", BodyWidth = " + BodyW + ", BodyHeight = " + BodyH + " ";
			// The title is copied only when cbBiaoTi is checked; the layout columns are always
			// written.
			if (cbBiaoTi.Checked)
			{
				SqlStr = SqlStr + ",cCardName = '" + SqlText(CardName) + "' ";
			}
			SqlStr = SqlStr + "WHERE CardNumber = '" + SqlText(CardNum) + "'";
			
			// If the Vouchers update fails, the item rows are not touched and the second
			// connection is closed.
			if (!modMain.clsCN.ExecSQL(SqlStr))
			{
				lbMsg.ForeColor = modMain.ErrColor;
				lbMsg.Text = lvDanJu.SelectedItems[0].Text + "还原失败！" + modMain.clsCN.ErrMsg;
				SQLyz.Close();
				return;
			}
			
			//需要还原的字段
			SqlStr = "SELECT CardItemNum, CardItemName, CanNotSelect, SHowIt, MaxLength, MaxShowLen, NumPoint, COX, COY, tabidx, NeedSum FROM " + ClassFY + " WHERE CardNum = '" + SqlText(CardNum) + "' ORDER BY CardItemNum";
			// Each item row read here produces one UPDATE. There is no transaction, so a failure
			// partway keeps the rows already updated and stops the loop.
			MyDR = MyConn.GetDR(SqlStr, SQLyz);
			while (MyDR.Read())
			{
				CardItemNum = Strings.Trim(MyDR["CardItemNum"].ToString());
				CardItemName = Strings.Trim(MyDR["CardItemName"].ToString());
				CanNotSelect = Strings.Trim(MyDR["CanNotSelect"].ToString());
				// Bit columns come back from ToString as True or False and are turned into 1 or 0
				// literals; anything else, including the empty text of a null, becomes 0.
				CanNotSelect = CanNotSelect == "True" ? "1" : "0";
				SHowIt = Strings.Trim(MyDR["SHowIt"].ToString());
				SHowIt = SHowIt == "True" ? "1" : "0";
				FieldLen = Strings.Trim(MyDR["MaxLength"].ToString());
				maxShowLen = Strings.Trim(MyDR["MaxShowLen"].ToString());
				// An empty string here means a database null (DBNull.ToString gives empty), so the
				// NULL keyword is written instead. tabidx falls back to 0, while MaxLength and
				// NeedSum are written exactly as read.
				if (maxShowLen == "")
				{
					maxShowLen = "NULL";
				}
				numPoint = Strings.Trim(MyDR["NumPoint"].ToString());
				if (numPoint == "")
				{
					numPoint = "NULL";
				}
				COX = Strings.Trim(MyDR["COX"].ToString());
				if (COX == "")
				{
					COX = "NULL";
				}
				COY = Strings.Trim(MyDR["COY"].ToString());
				if (COY == "")
				{
					COY = "NULL";
				}
				tabidx = Strings.Trim(MyDR["tabidx"].ToString());
				if (tabidx == "")
				{
					tabidx = "0";
				}
				NeedSum = Strings.Trim(MyDR["NeedSum"].ToString());
				
				SqlStr = "UPDATE " + ClassFY + " SET CardItemName = '" + SqlText(CardItemName) + "', CanNotSelect = " + CanNotSelect + ", SHowIt = " + SHowIt + ", MaxLength = " + FieldLen + ", MaxShowLen = " + maxShowLen + ", NumPoint = " + numPoint + ", COX = " + COX + ", COY = " + COY + ", tabidx = " + tabidx + ", NeedSum = " + NeedSum + " ";
				if (cbBiaoTou.Checked)
				{
					// Checking cbBiaoTou also clears both formula columns on the matched rows.
					SqlStr += ", CardFormula1 = '' , CardFormula2 = '' ";
				}
				// Unless field names are to be restored, a row whose name was changed in the system
				// database no longer matches and is left alone.
				SqlStr = SqlStr + "WHERE CardNum = '" + SqlText(CardNum) + "' AND CardItemNum = '" + SqlText(CardItemNum) + "'";
				if (!cbBiaoTou.Checked)
				{
					SqlStr += " AND CardItemName = '" + SqlText(CardItemName) + "'";
				}
				
				// The first failed statement writes its error and closes both the reader and the
				// connection before returning.
				if (!modMain.clsCN.ExecSQL(SqlStr))
				{
					lbMsg.ForeColor = modMain.ErrColor;
					lbMsg.Text = lvDanJu.SelectedItems[0].Text + "还原失败！" + modMain.clsCN.ErrMsg;
					MyDR.Close();
					SQLyz.Close();
					return;
				}
			}
			MyDR.Close();
			SQLyz.Close();
			
			lbMsg.ForeColor = modMain.OKColor;
			// Success is reported only after every item row has been updated.
			lbMsg.Text = lvDanJu.SelectedItems[0].Text + "还原成功。";
		}
		
		private void txtBiaoTi_KeyUp(object sender, KeyEventArgs e)
		{
			// Enter in the filter box runs the same search as the query button.
			if (e.KeyCode == Keys.Return)
			{
				btBrow_Click(sender, e);
			}
		}
		
		private void btHelp_Click(object sender, System.EventArgs e)
		{
			// Each click opens a new modeless frmXinXi, so repeated clicks leave several copies
			// open.
			frmXinXi MyF = new frmXinXi();
			MyF.Show();
		}
		
	}
	
}
