// Stand-in for SQL Server. It answers the TDS that Mono's System.Data.SqlClient sends for this
// library (PRELOGIN, LOGIN7 and RPC sp_executesql), runs each statement with its parameters in
// MariaDB through MySqlConnector, and sends the rows that MariaDB returns back to the client. A
// MariaDB error goes back as an ERROR token, so the caller gets a SqlException.
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

static class Program
{
    // Settings: where the stand-in listens, and the MariaDB server that runs the statements (the
    // database is the one that the client logs in to).
    static readonly string Listen = Environment.GetEnvironmentVariable("SQLSERVER_LISTEN") ?? "127.0.0.1:1433";
    static readonly string MariaDb = Environment.GetEnvironmentVariable("SQLSERVER_MARIADB") ?? "Server=127.0.0.1;Port=3306;User ID=dbtqbx;Password=dbtqbx";

    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    static async Task Main()
    {
        TcpListener listener = new TcpListener(IPEndPoint.Parse(Listen));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on " + Listen);
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Serve(client));
        }
    }

    static async Task Serve(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            string database = "";
            try
            {
                while (true)
                {
                    (byte type, byte[] message) = await ReadMessage(stream);
                    MemoryStream reply = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(reply);
                    if (type == 0x12)
                    {
                        PreLogin(w);
                    }
                    else if (type == 0x10)
                    {
                        // Only the database name is taken from LOGIN7; the user name and password
                        // are never checked, so any login succeeds here, unlike SQL Server, which
                        // rejects wrong credentials.
                        database = Ucs2(message, BitConverter.ToUInt16(message, 68), BitConverter.ToUInt16(message, 70));
                        Login(w, database);
                    }
                    else if (type == 0x03)
                    {
                        await Rpc(w, message, database);
                    }
                    else if (type == 0x06)
                    {
                        Done(w, 0xFD, 0x20, 0, 0); // the attention is acknowledged: the reply was sent whole
                    }
                    else
                    {
                        Error(w, 0, "The SQL Server stand-in does not take TDS messages of type " + type);
                    }
                    await WriteMessage(stream, reply.ToArray());
                }
            }
            catch (IOException)
            {
                // the client closed the connection
            }
        }
    }

    static async Task<(byte, byte[])> ReadMessage(Stream stream)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        do
        {
            await stream.ReadExactlyAsync(header);
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            await stream.ReadExactlyAsync(body);
            message.Write(body);
        }
        while ((header[1] & 0x01) == 0);
        return (header[0], message.ToArray());
    }

    static async Task WriteMessage(Stream stream, byte[] message)
    {
        int offset = 0;
        byte packetID = 1;
        do
        {
            int length = Math.Min(PacketSize - 8, message.Length - offset);
            bool last = offset + length == message.Length;
            byte[] header = { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetID++, 0 };
            await stream.WriteAsync(header);
            await stream.WriteAsync(message.AsMemory(offset, length));
            offset += length;
        }
        while (offset < message.Length);
    }

    static void PreLogin(BinaryWriter w)
    {
        // VERSION, ENCRYPTION (not supported: no TLS), INSTOPT, THREADID, MARS
        byte[][] options = { new byte[] { 0x0F, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            w.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
            offset += options[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (byte[] option in options)
        {
            w.Write(option);
        }
    }

    static void Login(BinaryWriter w, string database)
    {
        Token(w, 0xAD, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 0x04 }); BVarChar(t, "SQL Server stand-in"); t.Write(new byte[] { 0x0F, 0, 0, 0 }); });
        Token(w, 0xE3, t => { t.Write((byte)1); BVarChar(t, database); BVarChar(t, ""); });
        Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)Collation.Length); t.Write(Collation); t.Write((byte)0); });
        Token(w, 0xE3, t => { t.Write((byte)4); BVarChar(t, PacketSize.ToString()); BVarChar(t, PacketSize.ToString()); });
        Done(w, 0xFD, 0, 0, 0);
    }

    static async Task Rpc(BinaryWriter w, byte[] message, string database)
    {
        BinaryReader r = new BinaryReader(new MemoryStream(message));
        r.BaseStream.Position = r.ReadUInt32(); // ALL_HEADERS
        // Only sp_executesql called by its procedure ID is run; SQL Server also runs other
        // procedures and procedures called by name.
        if (r.ReadUInt16() != 0xFFFF || r.ReadUInt16() != 10)
        {
            Error(w, 0, "The SQL Server stand-in runs only sp_executesql");
            return;
        }
        r.ReadUInt16(); // option flags
        MemoryStream result = new MemoryStream();
        try
        {
            List<(string, object)> parameters = new List<(string, object)>();
            while (r.BaseStream.Position < message.Length)
            {
                int nameLength = r.ReadByte();
                string name = Ucs2(r.ReadBytes(nameLength * 2), 0, nameLength);
                r.ReadByte(); // status
                parameters.Add((name, ReadValue(r)));
            }

            // The first parameter is the statement and the second its declaration list; the rest
            // are the statement's own parameters.
            MySqlConnectionStringBuilder settings = new MySqlConnectionStringBuilder(MariaDb) { Database = database };
            using MySqlConnection conn = new MySqlConnection(settings.ConnectionString);
            await conn.OpenAsync();
            using MySqlCommand command = new MySqlCommand((string)parameters[0].Item2, conn);
            foreach ((string name, object value) in parameters.Skip(2))
            {
                command.Parameters.AddWithValue(name, value);
            }
            using MySqlDataReader reader = await command.ExecuteReaderAsync();
            do
            {
                if (reader.FieldCount > 0)
                {
                    await WriteResult(new BinaryWriter(result), reader);
                }
            }
            while (await reader.NextResultAsync());
        }
        catch (Exception e) when (e is MySqlException || e is NotSupportedException)
        {
            // Every error goes back with state 1 and class 16, and its number is MariaDB's own
            // error number (or 0), not the number SQL Server would give for the same problem.
            Error(w, (e as MySqlException)?.Number ?? 0, e.Message);
            return;
        }
        w.Write(result.ToArray());
        w.Write((byte)0x79); // RETURNSTATUS
        w.Write(0);
        Done(w, 0xFE, 0, 0, 0);
    }

    /// <summary>
    /// Only integer, float and nvarchar parameters are read here; any other type throws
    /// NotSupportedException and reaches the client as an error, while SQL Server accepts many more
    /// parameter types.
    /// </summary>
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        if (type == 0x26 || type == 0x6D) // INTN, FLTN
        {
            r.ReadByte();
            int length = r.ReadByte();
            if (length == 0)
            {
                return DBNull.Value;
            }
            return type == 0x6D ? r.ReadDouble() : length == 8 ? r.ReadInt64() : r.ReadInt32();
        }
        if (type == 0xE7) // NVARCHAR
        {
            ushort maxLength = r.ReadUInt16();
            r.ReadBytes(Collation.Length);
            byte[] text;
            if (maxLength != 0xFFFF)
            {
                ushort length = r.ReadUInt16();
                if (length == 0xFFFF)
                {
                    return DBNull.Value;
                }
                text = r.ReadBytes(length);
            }
            else
            {
                if (r.ReadUInt64() == ulong.MaxValue)
                {
                    return DBNull.Value;
                }
                MemoryStream chunks = new MemoryStream();
                for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32())
                {
                    chunks.Write(r.ReadBytes((int)chunk));
                }
                text = chunks.ToArray();
            }
            return Ucs2(text, 0, text.Length / 2);
        }
        throw new NotSupportedException("The SQL Server stand-in does not take parameters of TDS type " + type);
    }

    /// <summary>
    /// Only int, double, DateTime and string columns can be sent; any other column type, such as a
    /// 64-bit integer or a decimal, throws NotSupportedException, while SQL Server sends those
    /// types.
    /// </summary>
    static async Task WriteResult(BinaryWriter w, MySqlDataReader reader)
    {
        var columns = await reader.GetColumnSchemaAsync();
        w.Write((byte)0x81); // COLMETADATA
        w.Write((ushort)reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            w.Write(0u);          // user type
            w.Write((ushort)1);   // nullable
            Type type = reader.GetFieldType(i);
            if (type == typeof(int))
            {
                w.Write(new byte[] { 0x26, 4 });
            }
            else if (type == typeof(double))
            {
                w.Write(new byte[] { 0x6D, 8 });
            }
            else if (type == typeof(DateTime))
            {
                w.Write(new byte[] { 0x6F, 8 });
            }
            else if (type == typeof(string))
            {
                w.Write((byte)0xE7);
                w.Write((ushort)(IsMax(columns[i]) ? 0xFFFF : 8000));
                w.Write(Collation);
            }
            else
            {
                throw new NotSupportedException("The SQL Server stand-in does not send columns of type " + type);
            }
            BVarChar(w, reader.GetName(i));
        }

        long rows = 0;
        while (await reader.ReadAsync())
        {
            w.Write((byte)0xD1); // ROW
            for (int i = 0; i < reader.FieldCount; i++)
            {
                object value = reader.GetValue(i);
                bool isNull = value is DBNull;
                if (value is string || (isNull && reader.GetFieldType(i) == typeof(string)))
                {
                    WriteString(w, isNull ? null : (string)value, IsMax(columns[i]));
                }
                else if (isNull)
                {
                    w.Write((byte)0);
                }
                else if (value is int number)
                {
                    w.Write((byte)4);
                    w.Write(number);
                }
                else if (value is double real)
                {
                    w.Write((byte)8);
                    w.Write(real);
                }
                else
                {
                    // DATETIME: days since 1900-01-01, then 1/300 seconds since midnight
                    DateTime time = (DateTime)value;
                    w.Write((byte)8);
                    w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)(time.TimeOfDay.Ticks * 300 / TimeSpan.TicksPerSecond));
                }
            }
            rows++;
        }
        Done(w, 0xFF, 0x10, 0xC1, rows); // DONEINPROC with its row count
    }

    // NVARCHAR(4000) holds at most 4000 characters; a longer column goes as NVARCHAR(MAX).
    static bool IsMax(System.Data.Common.DbColumn column)
    {
        return (column.ColumnSize ?? int.MaxValue) > 4000;
    }

    static void WriteString(BinaryWriter w, string value, bool max)
    {
        byte[] text = value == null ? null : Encoding.Unicode.GetBytes(value);
        if (!max)
        {
            w.Write((ushort)(text == null ? 0xFFFF : text.Length));
        }
        else
        {
            w.Write(text == null ? ulong.MaxValue : (ulong)text.Length);
            if (text != null && text.Length > 0)
            {
                w.Write((uint)text.Length);
            }
        }
        if (text != null)
        {
            w.Write(text);
            if (max)
            {
                w.Write(0u); // the PLP terminator
            }
        }
    }

    static void Error(BinaryWriter w, int number, string message)
    {
        Token(w, 0xAA, t =>
        {
            t.Write(number);
            t.Write((byte)1);  // state
            t.Write((byte)16); // class: an error in the statement
            t.Write((ushort)message.Length);
            t.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(t, "SQL Server stand-in");
            BVarChar(t, "");
            t.Write(1);        // line
        });
        Done(w, 0xFE, 0x02, 0, 0);
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long rows)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(rows);
    }

    static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
    {
        MemoryStream data = new MemoryStream();
        body(new BinaryWriter(data));
        w.Write(token);
        w.Write((ushort)data.Length);
        w.Write(data.ToArray());
    }

    static void BVarChar(BinaryWriter w, string value)
    {
        w.Write((byte)value.Length);
        w.Write(Encoding.Unicode.GetBytes(value));
    }

    static string Ucs2(byte[] data, int offset, int characters)
    {
        return Encoding.Unicode.GetString(data, offset, characters * 2);
    }
}
