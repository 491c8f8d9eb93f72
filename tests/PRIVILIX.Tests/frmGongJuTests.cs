/*
 * xUnit tests that drive frmGongJu through its controls and check both the message it shows and
 * the rows left in the system database. The constructor blocks until the server process writes its
 * first line, and only then connects. clsCN is static, so it is replaced before the form is built.
 * Dispose closes the form and kills the process, so no test sees another test's changes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
namespace PRIVILIX.Tests
{
	// Each test gets a new SQL Server stand-in (stubs/SqlStandIn) with the sample data on a free port,
	// modMain.clsCN filled from the program's settings but pointed at that port, and a shown frmGongJu.
	public class frmGongJuTests : IDisposable
	{
		private Process stub;
		private frmGongJu form;
		
		public frmGongJuTests()
		{
			// Binding to port 0 lets the OS pick a free port. The listener stops at once so the
			// server process can take that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			string dll = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/SqlStandIn/bin/Debug/net10.0/SqlStandIn.dll"));
			stub = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) {UseShellExecute = false, RedirectStandardOutput = true});
			stub.StandardOutput.ReadLine();
			// Only the user, password and database name come from the program's config file. The
			// server is loopback with the port, in SQL Server's host,port form.
			KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(typeof(modMain).Assembly.Location).AppSettings.Settings;
			modMain.clsCN = new clsConn.clsConn();
			modMain.clsCN.DBServer = "127.0.0.1," + port;
			modMain.clsCN.DBUser = settings["DBUser"].Value;
			modMain.clsCN.DBPass = settings["DBPass"].Value;
			modMain.clsCN.DBName = settings["DBName"].Value;
			form = new frmGongJu();
			form.Show();
		}
		
		public void Dispose()
		{
			form.Dispose();
			stub.Kill();
		}
		
		private string Listed()
		{
			// Subitems of a row are joined by commas and rows by semicolons, in display order. An
			// empty list gives an empty string.
			return string.Join(";", form.lvDanJu.Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
		}
		
		private string Query(string sql)
		{
			List<string> rows = new List<string>();
			// Reads through the program's own ConnSQL and GetDR and returns the same comma and
			// semicolon format as Listed.
			var conn = modMain.clsCN.ConnSQL();
			var dr = modMain.clsCN.GetDR(sql, conn);
			while (dr.Read())
			{
				rows.Add(string.Join(",", Enumerable.Range(0, dr.FieldCount).Select(i => dr[i].ToString())));
			}
			conn.Close();
			return string.Join(";", rows);
		}
		
		private void Pick(string title)
		{
			// Clearing first leaves only the wanted row selected. First throws if no row has that
			// title, which fails the test.
			form.lvDanJu.SelectedItems.Clear();
			form.lvDanJu.Items.Cast<ListViewItem>().First(i => i.Text == title).Selected = true;
		}
		
		private void Restore(string title, string account, int year)
		{
			Pick(title);
			form.txtZHangHao.Text = account;
			form.numNianDu.Value = year;
			form.btQueDing.PerformClick();
		}
		
		[Fact]
		public void Start_ListsEveryDocumentTypeByTitle()
		{
			Assert.Equal("PRIVILIX", form.Text);
			Assert.Equal(4, form.lvDanJu.Columns.Count);
			// The later queries show that the second value is the Vouchers CardNumber and the
			// fourth is the item table that is restored.
			Assert.Equal("入库单,24,ST,VouchItem;存货核算单,27,IA,KCHSItem;自定义单据,99,ST,VouchItem;采购发票,18,PU,InvoiceItema;销售发票(改),17,SA,InvoiceItem_sal", Listed());
		}
		
		[Fact]
		public void Query_FiltersByTitleWithButtonOrEnter()
		{
			form.txtBiaoTi.Text = "发票";
			form.btBrow.PerformClick();
			Assert.Equal("采购发票,18,PU,InvoiceItema;销售发票(改),17,SA,InvoiceItem_sal", Listed());
			form.txtBiaoTi.Text = "入库";
			// Enter is simulated by invoking the protected OnKeyUp through reflection.
			typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.txtBiaoTi, new object[] {new KeyEventArgs(Keys.Return)});
			Assert.Equal("入库单,24,ST,VouchItem", Listed());
			// A quote in the title must yield an empty list, not an error.
			form.txtBiaoTi.Text = "O'Brien";
			form.btBrow.PerformClick();
			Assert.Equal("", Listed());
			form.txtBiaoTi.Text = "";
			form.btBrow.PerformClick();
			Assert.Equal(5, form.lvDanJu.Items.Count);
		}
		
		[Fact]
		public void Select_FillsTitleAndAllowsPrintLayoutOnlyForInvoiceTables()
		{
			Pick("销售发票(改)");
			Assert.Equal("销售发票(改)", form.txtBiaoTi.Text);
			Assert.True(form.cbTaoDa.Enabled);
			form.cbTaoDa.Checked = true;
			Pick("入库单");
			Assert.Equal("入库单", form.txtBiaoTi.Text);
			// Switching to a type without an invoice table both disables and unchecks the print
			// option.
			Assert.False(form.cbTaoDa.Enabled);
			Assert.False(form.cbTaoDa.Checked);
		}
		
		[Fact]
		public void Restore_TakesLayoutAndFieldSettingsOfTheYear()
		{
			// The account number has spaces around it and still succeeds, while a blank one is
			// refused below.
			Restore("销售发票(改)", " 999 ", 2025);
			Assert.Equal("销售发票(改)还原成功。", form.lbMsg.Text);
			Assert.Equal("销售发票(改),800,600,120,10,780,300", Query("SELECT cCardName, VoucherWidth, VoucherHeight, BodyTop, BodyLeft, BodyWidth, BodyHeight FROM Vouchers WHERE CardNumber = '17'"));
			Assert.Equal("1,客户,False,True,20,20,,10,10,1,0,F1,F2;2,数量,False,True,16,12,2,10,40,2,1,F1,F2", Query("SELECT CardItemNum, CardItemName, CanNotSelect, SHowIt, MaxLength, MaxShowLen, NumPoint, COX, COY, tabidx, NeedSum, CardFormula1, CardFormula2 FROM InvoiceItem_sal ORDER BY CardItemNum"));
		}
		
		[Fact]
		public void Restore_WithOptionsTakesTitleAndFieldNamesAndEmptiesFormulas()
		{
			// The system copy is changed first, so the field-name option has something to
			// overwrite.
			Assert.True(modMain.clsCN.ExecSQL("UPDATE InvoiceItem_sal SET CardItemName = '客户名称' WHERE CardItemNum = 1"));
			form.cbBiaoTi.Checked = true;
			form.cbBiaoTou.Checked = true;
			Restore("销售发票(改)", "999", 2025);
			Assert.Equal("销售发票", Query("SELECT cCardName FROM Vouchers WHERE CardNumber = '17'"));
			Assert.Equal("客户,,;数量,,", Query("SELECT CardItemName, CardFormula1, CardFormula2 FROM InvoiceItem_sal ORDER BY CardItemNum"));
		}
		
		[Fact]
		public void Restore_WithPrintLayoutTakesThePrnTable()
		{
			form.cbTaoDa.Checked = true;
			Restore("销售发票(改)", "999", 2025);
			// With the print option, the PRN table takes the year's positions, while the ordinary
			// item table keeps positions other than those a plain restore gives.
			Assert.Equal("15,15;15,45", Query("SELECT COX, COY FROM InvoiceItem_salPRN ORDER BY CardItemNum"));
			Assert.Equal("50,50;60,80", Query("SELECT COX, COY FROM InvoiceItem_sal ORDER BY CardItemNum"));
		}
		
		[Fact]
		public void Restore_RefusesMissingTypeOrAccountNumber()
		{
			form.btQueDing.PerformClick();
			Assert.Equal("请选择单据标题。", form.lbMsg.Text);
			Assert.Equal(modMain.ErrColor, form.lbMsg.ForeColor);
			Restore("销售发票(改)", " ", 2025);
			Assert.Equal("请录入账套号！", form.lbMsg.Text);
			// 900 is the system value from before any restore, so it shows nothing was written.
			Assert.Equal("900", Query("SELECT VoucherWidth FROM Vouchers WHERE CardNumber = '17'"));
		}
		
		[Fact]
		public void Restore_RefusesYearWithoutDatabaseWithServerReason()
		{
			// No database exists for 2024, so the server's own reason is appended to the message.
			Restore("销售发票(改)", "999", 2024);
			Assert.StartsWith("录入的帐套号或会计年度错误。", form.lbMsg.Text);
			Assert.Contains("Cannot open database \"UFDATA_999_2024\" requested by the login.", form.lbMsg.Text);
			Assert.Equal("900", Query("SELECT VoucherWidth FROM Vouchers WHERE CardNumber = '17'"));
		}
		
		[Fact]
		public void Restore_ReportsFailingStatementWithServerReason()
		{
			Restore("自定义单据", "999", 2025);
			// The expected text is the title, a fixed phrase and the ErrMsg that the failed
			// statement left on the shared connection object.
			Assert.Equal("自定义单据还原失败！" + modMain.clsCN.ErrMsg, form.lbMsg.Text);
			Assert.Contains("syntax error", modMain.clsCN.ErrMsg);
		}
		
		[Fact]
		public void Conn_FailuresReturnFalseOrNullWithErrMsg()
		{
			Assert.False(modMain.clsCN.ExecSQL("UPDATE NoSuchTable SET x = 1"));
			Assert.Contains("no such table", modMain.clsCN.ErrMsg);
			clsConn.clsConn conn = new clsConn.clsConn();
			conn.DBServer = modMain.clsCN.DBServer;
			conn.DBUser = modMain.clsCN.DBUser;
			conn.DBPass = modMain.clsCN.DBPass;
			conn.DBName = "NoSuchDB";
			Assert.Null(conn.ConnSQL());
			Assert.Contains("Cannot open database \"NoSuchDB\"", conn.ErrMsg);
		}
		
		[Fact]
		public void Help_OpensInformationWindow()
		{
			form.btHelp.PerformClick();
			frmXinXi help = Application.OpenForms.OfType<frmXinXi>().Single();
			Assert.True(help.Visible);
			help.btGuanBi.PerformClick();
			Assert.Empty(Application.OpenForms.OfType<frmXinXi>());
		}
		
		[Fact]
		public void Close_EscClosesTheWindow()
		{
			// Esc goes through the protected ProcessDialogKey, the path a real key press takes. A
			// closed modeless form is disposed, and that is what the assertion checks.
			typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] {Keys.Escape});
			Assert.True(form.IsDisposed);
		}
		
	}
	
}
