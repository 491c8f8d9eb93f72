/*
 * Checks that an account's year database exists by opening a connection to it and closing it again
 * at once. The server and credentials come from the shared system connection in modMain. The
 * result is the database name, or an empty string if the database is missing.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using PRIVILIX;
namespace clsGongJu
{
	public class clsGongJu
	{
		public string ErrMsg;
		
		//帐套的年度数据库名为 UFDATA_帐套号_年度；服务器上没有该库时返回 ""，原因在 ErrMsg
		public string GetTongDBName(bool ShowMsg, string account, int year)
		{
			clsConn.clsConn MyConn = new clsConn.clsConn();
			MyConn.DBServer = modMain.clsCN.DBServer;
			MyConn.DBUser = modMain.clsCN.DBUser;
			MyConn.DBPass = modMain.clsCN.DBPass;
			// For account 999 and year 2025 this gives UFDATA_999_2025.
			MyConn.DBName = "UFDATA_" + account + "_" + year;
			SqlConnection MyCon = MyConn.ConnSQL();
			if (MyCon == null)
			{
				ErrMsg = MyConn.ErrMsg;
				if (ShowMsg)
				{
					MessageBox.Show(ErrMsg);
				}
				return "";
			}
			MyCon.Close();
			return MyConn.DBName;
		}
		
	}
	
}
