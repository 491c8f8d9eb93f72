/*
 * Opens SQL Server connections from four public settings and runs statements on them, reporting
 * failures through ErrMsg instead of throwing. ExecSQL opens its own connection with ConnSQL and
 * always closes it. A caller of GetDR passes a connection it opened with ConnSQL and must close
 * that connection itself after reading.
 */
using System;
using System.Data.SqlClient;
namespace clsConn
{
	public class clsConn
	{
		public string DBServer, DBUser, DBPass, DBName, ErrMsg;
		
		//打开到 DBServer 上 DBName 的连接；失败时返回 null，原因在 ErrMsg
		public SqlConnection ConnSQL()
		{
			SqlConnectionStringBuilder MyCS = new SqlConnectionStringBuilder();
			MyCS.DataSource = DBServer;
			MyCS.InitialCatalog = DBName;
			MyCS.UserID = DBUser;
			MyCS.Password = DBPass;
			SqlConnection MyConn = new SqlConnection(MyCS.ConnectionString);
			try
			{
				MyConn.Open();
				return MyConn;
			}
			catch (Exception ex)
			{
				ErrMsg = ex.Message;
				return null;
			}
		}
		
		/// <summary>
		/// Unlike the other methods, this one catches nothing and never sets ErrMsg, so a failing
		/// query throws to the caller.
		/// </summary>
		public SqlDataReader GetDR(string SqlStr, SqlConnection MyConn)
		{
			return new SqlCommand(SqlStr, MyConn).ExecuteReader();
		}
		
		//在自己的连接上执行语句；失败时返回 false，原因在 ErrMsg
		public bool ExecSQL(string SqlStr)
		{
			SqlConnection MyConn = ConnSQL();
			if (MyConn == null)
			{
				return false;
			}
			try
			{
				new SqlCommand(SqlStr, MyConn).ExecuteNonQuery();
				return true;
			}
			catch (Exception ex)
			{
				ErrMsg = ex.Message;
				return false;
			}
			finally
			{
				MyConn.Close();
			}
		}
		
	}
	
}
