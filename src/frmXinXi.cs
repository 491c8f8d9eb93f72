/*
 * A fixed-size help dialog with a label of usage steps and one close button. The button is the
 * form's CancelButton, so Esc closes the dialog, and its Click handler also calls Close.
 */
using System;
using System.Windows.Forms;
namespace PRIVILIX
{
	public class frmXinXi : System.Windows.Forms.Form
	{
		
		#region " Windows 窗体设计器生成的代码 "
		
		private System.ComponentModel.IContainer components;
		public frmXinXi()
		{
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
		
		private System.Windows.Forms.Label _lbXinXi;
		
		internal virtual System.Windows.Forms.Label lbXinXi
		{
			get {return _lbXinXi;}
			set {_lbXinXi = value;}
		}
		private System.Windows.Forms.Button _btGuanBi;
		
		internal virtual System.Windows.Forms.Button btGuanBi
		{
			get {return _btGuanBi;}
			set
			{
				// A new delegate for the same method compares equal to the one attached earlier,
				// so the removal works. Moving the handler from the old button to the new one
				// keeps a replaced button from still closing the form and keeps one button from
				// getting the handler twice.
				EventHandler value1 = new EventHandler(btGuanBi_Click);
				if (_btGuanBi != null)
				{
					_btGuanBi.Click -= value1;
				}
				_btGuanBi = value;
				if (_btGuanBi != null)
				{
					_btGuanBi.Click += value1;
				}
			}
		}
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.lbXinXi = new System.Windows.Forms.Label();
			this.btGuanBi = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//lbXinXi
			//
			this.lbXinXi.Location = new System.Drawing.Point(16, 16);
			this.lbXinXi.Name = "lbXinXi";
			this.lbXinXi.Size = new System.Drawing.Size(360, 120);
			this.lbXinXi.TabIndex = 0;
			this.lbXinXi.Text = "本工具用年度数据库中的单据格式还原系统数据库中的同一单据。\r\n\r\n1. 在列表中选择单据（可按单据标题查询）；\r\n2. 录入账套号，选择会计年度；\r\n3. 勾选需要的选项；\r\n4. 按“确定”开始还原。";
			//
			//btGuanBi
			//
			this.btGuanBi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btGuanBi.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btGuanBi.Location = new System.Drawing.Point(152, 144);
			this.btGuanBi.Name = "btGuanBi";
			this.btGuanBi.Size = new System.Drawing.Size(80, 24);
			this.btGuanBi.TabIndex = 1;
			this.btGuanBi.Text = "关 闭(&X)";
			//
			//frmXinXi
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btGuanBi;
			this.ClientSize = new System.Drawing.Size(392, 180);
			this.Controls.Add(this.lbXinXi);
			this.Controls.Add(this.btGuanBi);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmXinXi";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "帮助";
			this.ResumeLayout(false);
		}
		
		#endregion
		private void btGuanBi_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
	}
	
}
