/*
 * Program entry point: fills the shared system-database connection from the app settings, then
 * runs the main window on an STA thread, which Windows Forms requires. Other code reads clsCN and
 * the two message colours.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
namespace PRIVILIX
{
	public static class modMain
	{
		//系统数据库连接，启动时由设置填写
		public static clsConn.clsConn clsCN = new clsConn.clsConn();
		public static Color ErrColor = Color.Red;
		public static Color OKColor = Color.Blue;
		
		[STAThread]
		public static void Main()
		{
			clsCN.DBServer = ConfigurationManager.AppSettings["DBServer"];
			clsCN.DBUser = ConfigurationManager.AppSettings["DBUser"];
			clsCN.DBPass = ConfigurationManager.AppSettings["DBPass"];
			clsCN.DBName = ConfigurationManager.AppSettings["DBName"];
			Application.Run(new frmGongJu());
		}
		
	}
	
}
