// SQL Server stand-in: not part of the product. A TDS 7.4 listener on 127.0.0.1 (port from the
// command line, 1433 when none is given) that answers PRELOGIN (no encryption), LOGIN7 and SQL
// batches as far as System.Data.SqlClient needs. Each database is an in-memory SQLite database
// made at start from data/<database name>.sql; every batch is run there as it is sent.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

var dbs = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);
foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*.sql"))
{
	var db = new SqliteConnection("Data Source=:memory:");
	db.Open();
	using (var cmd = db.CreateCommand())
	{
		cmd.CommandText = File.ReadAllText(file);
		cmd.ExecuteNonQuery();
	}
	dbs[Path.GetFileNameWithoutExtension(file)] = db;
}
var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 1433);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on " + listener.LocalEndpoint);
while (true)
{
	TcpClient client = listener.AcceptTcpClient();
	new Thread(() => Serve(client)) { IsBackground = true }.Start();
}

void Serve(TcpClient client)
{
	using NetworkStream stream = client.GetStream();
	SqliteConnection db = null;
	try
	{
		while (true)
		{
			byte type = ReadMessage(stream, out byte[] msg);
			var w = new BinaryWriter(new MemoryStream());
			if (type == 0x12)
			{
				// PRELOGIN: VERSION 11.0 and ENCRYPTION NOT_SUP, so the login goes in clear
				w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2 });
			}
			else if (type == 0x10)
			{
				string name = Encoding.Unicode.GetString(msg, BitConverter.ToUInt16(msg, 68), 2 * BitConverter.ToUInt16(msg, 70));
				if (!dbs.TryGetValue(name, out db))
				{
					WriteError(w, 4060, 11, "Cannot open database \"" + name + "\" requested by the login. The login failed.");
					WriteDone(w, 2, 0);
					Send(stream, w);
					return;
				}
				byte[] env = Encoding.Unicode.GetBytes(name);
				w.Write((byte)0xE3);
				w.Write((ushort)(3 + env.Length));
				w.Write((byte)1);
				w.Write((byte)name.Length);
				w.Write(env);
				w.Write((byte)0);
				w.Write((byte)0xAD);
				w.Write((ushort)10);
				w.Write(new byte[] { 1, 0x74, 0, 0, 4, 0, 11, 0, 0, 0 });
				WriteDone(w, 0, 0);
			}
			else if (type == 0x01)
			{
				int headers = BitConverter.ToInt32(msg, 0);
				lock (db)
				{
					RunBatch(w, db, Encoding.Unicode.GetString(msg, headers, msg.Length - headers));
				}
			}
			Send(stream, w);
		}
	}
	catch (IOException)
	{
	}
}

void RunBatch(BinaryWriter w, SqliteConnection db, string sql)
{
	try
	{
		using var cmd = db.CreateCommand();
		cmd.CommandText = sql;
		using SqliteDataReader r = cmd.ExecuteReader();
		do
		{
			if (r.FieldCount == 0)
			{
				continue;
			}
			// column types from the declared types: bit as BITN, integer types as INTN(4), else NVARCHAR
			var kinds = new char[r.FieldCount];
			w.Write((byte)0x81);
			w.Write((ushort)r.FieldCount);
			for (int i = 0; i < r.FieldCount; i++)
			{
				string decl = r.GetDataTypeName(i).ToLowerInvariant();
				kinds[i] = decl.Contains("bit") ? 'b' : decl.Contains("int") ? 'i' : 's';
				w.Write(0);
				w.Write((ushort)1);
				if (kinds[i] == 'b')
				{
					w.Write(new byte[] { 0x68, 1 });
				}
				else if (kinds[i] == 'i')
				{
					w.Write(new byte[] { 0x26, 4 });
				}
				else
				{
					w.Write(new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
				}
				w.Write((byte)r.GetName(i).Length);
				w.Write(Encoding.Unicode.GetBytes(r.GetName(i)));
			}
			long rows = 0;
			while (r.Read())
			{
				rows++;
				w.Write((byte)0xD1);
				for (int i = 0; i < r.FieldCount; i++)
				{
					if (r.IsDBNull(i))
					{
						w.Write(kinds[i] == 's' ? new byte[] { 0xFF, 0xFF } : new byte[] { 0 });
					}
					else if (kinds[i] == 'b')
					{
						w.Write((byte)1);
						w.Write(r.GetInt64(i) != 0);
					}
					else if (kinds[i] == 'i')
					{
						w.Write((byte)4);
						w.Write((int)r.GetInt64(i));
					}
					else
					{
						byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture));
						w.Write((ushort)text.Length);
						w.Write(text);
					}
				}
			}
			WriteDone(w, 0x11, rows);
		}
		while (r.NextResult());
		WriteDone(w, r.RecordsAffected >= 0 ? 0x10 : 0, Math.Max(0, r.RecordsAffected));
	}
	catch (SqliteException ex)
	{
		WriteError(w, 50000, 16, ex.Message);
		WriteDone(w, 2, 0);
	}
}

void WriteError(BinaryWriter w, int number, byte severity, string message)
{
	w.Write((byte)0xAA);
	w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 1 + 4));
	w.Write(number);
	w.Write((byte)1);
	w.Write(severity);
	w.Write((ushort)message.Length);
	w.Write(Encoding.Unicode.GetBytes(message));
	w.Write((ushort)0);
	w.Write(0);
}

void WriteDone(BinaryWriter w, int status, long count)
{
	w.Write((byte)0xFD);
	w.Write((ushort)status);
	w.Write((ushort)0);
	w.Write(count);
}

// reads the packets of one message up to the one marked end-of-message; returns its type
byte ReadMessage(Stream stream, out byte[] msg)
{
	var body = new MemoryStream();
	var header = new byte[8];
	do
	{
		stream.ReadExactly(header);
		var data = new byte[(header[2] << 8 | header[3]) - 8];
		stream.ReadExactly(data);
		body.Write(data);
	}
	while ((header[1] & 1) == 0);
	msg = body.ToArray();
	return header[0];
}

// sends a tabular result in packets of at most 4096 bytes
void Send(Stream stream, BinaryWriter w)
{
	byte[] data = ((MemoryStream)w.BaseStream).ToArray();
	int offset = 0;
	byte id = 1;
	do
	{
		int n = Math.Min(4088, data.Length - offset);
		bool last = offset + n == data.Length;
		stream.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
		stream.Write(data, offset, n);
		offset += n;
	}
	while (offset < data.Length);
}
