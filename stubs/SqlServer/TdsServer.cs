// Stand-in for Microsoft SQL Server, which can't be had here: a TDS 7.4 server on 127.0.0.1 that
// speaks the part of the protocol System.Data.SqlClient uses (no encryption) and hands every
// statement to SqlEngine, which keeps the data in SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>The server: listens on loopback, one thread per client connection.</summary>
    public sealed class TdsServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly SqlEngine engine;
        private readonly Thread acceptThread;
        private volatile bool stopping;

        /// <summary>Starts on the port given (0: a free one), with a fresh database made from the schema text.</summary>
        public TdsServer(int port, string schemaSql)
        {
            engine = new SqlEngine();
            if (!string.IsNullOrEmpty(schemaSql)) engine.LoadScript(schemaSql);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "tds-accept" };
            acceptThread.Start();
        }

        public int Port { get; }

        public string ConnectionString =>
            "Server=127.0.0.1," + Port + ";Database=erp;User Id=sa;Password=sa;Encrypt=false";

        private void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                var t = new Thread(() => Serve(client)) { IsBackground = true, Name = "tds-client" };
                t.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var session = engine.OpenSession())
            {
                client.NoDelay = true;
                var conn = new TdsConnection(client.GetStream(), session);
                try { conn.Run(); }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        public void Dispose()
        {
            stopping = true;
            listener.Stop();
            engine.Dispose();
        }
    }

    /// <summary>One client connection: reads TDS messages and writes the answers.</summary>
    internal sealed class TdsConnection
    {
        private const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransMgr = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        private readonly Stream stream;
        private readonly SqlSession session;
        private int packetSize = 4096;

        public TdsConnection(Stream stream, SqlSession session)
        {
            this.stream = stream;
            this.session = session;
        }

        public void Run()
        {
            while (true)
            {
                byte status;
                byte[] message = ReadMessage(out byte type, out status);
                if (message == null) return;
                if ((status & 0x08) != 0 || (status & 0x10) != 0) session.Reset();
                var w = new TokenWriter();
                try
                {
                    Handle(type, message, w);
                }
                catch (Exception e) when (!(e is IOException))
                {
                    w = new TokenWriter();
                    w.Error(e.Message);
                    w.Done(type == Rpc ? (byte)0xFE : (byte)0xFD, 0x0002, 0, 0);
                }
                Send(w.ToArray());
            }
        }

        private void Handle(byte type, byte[] message, TokenWriter w)
        {
            switch (type)
            {
                case PreLogin: WritePreLogin(w); break;
                case Login7: WriteLogin(w); break;
                case SqlBatch: Batch(message, w); break;
                case Rpc: RpcCall(message, w); break;
                case TransMgr: Transaction(message, w); break;
                case Attention: w.Done(0xFD, 0x0020, 0, 0); break;
                default: throw new NotSupportedException("TDS message type " + type);
            }
        }

        private byte[] ReadMessage(out byte type, out byte firstStatus)
        {
            type = 0;
            firstStatus = 0;
            var body = new MemoryStream();
            bool first = true;
            while (true)
            {
                byte[] header = ReadExact(8);
                if (header == null) return null;
                type = header[0];
                if (first) { firstStatus = header[1]; first = false; }
                int length = (header[2] << 8) | header[3];
                byte[] data = ReadExact(length - 8);
                if (data == null) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        private byte[] ReadExact(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }

        private void Send(byte[] payload)
        {
            int max = packetSize - 8, offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(max, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                var packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[5] = 51;
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
            stream.Flush();
        }

        private static void WritePreLogin(TokenWriter w)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator, then the data.
            byte[][] values =
            {
                new byte[] { 13, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[] { 0, 0, 0, 0 },
                new byte[] { 0x00 },
            };
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                w.Byte((byte)i);
                w.UShortBE(offset);
                w.UShortBE(values[i].Length);
                offset += values[i].Length;
            }
            w.Byte(0xFF);
            foreach (var v in values) w.Bytes(v);
        }

        private void WriteLogin(TokenWriter w)
        {
            // The login message is not read: any user, password and database are accepted and the
            // database is reported as erp, whereas SQL Server checks the login.
            w.EnvChange(1, "erp", "master");
            w.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
            // The packet size stays 4096 whatever size the client asks for in its login, where SQL
            // Server can agree to the size asked for.
            w.EnvChange(4, packetSize.ToString(), packetSize.ToString());
            var ack = new TokenWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 13, 0, 0x07, 0xD0 });
            byte[] body = ack.ToArray();
            w.Byte(0xAD);
            w.UShort(body.Length);
            w.Bytes(body);
            w.Done(0xFD, 0, 0, 0);
        }

        private static int SkipAllHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        private void Batch(byte[] message, TokenWriter w)
        {
            int start = SkipAllHeaders(message);
            string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
            session.ExecuteBatch(sql, new Dictionary<string, object>(), w, false);
            w.Done(0xFD, 0, 0, 0);
        }

        private void Transaction(byte[] message, TokenWriter w)
        {
            var r = new TdsReader(message, SkipAllHeaders(message));
            int request = r.UShort();
            try
            {
                switch (request)
                {
                    case 5:
                        session.Begin();
                        w.EnvChangeBytes(8, session.TransactionDescriptor, new byte[0]);
                        break;
                    case 7:
                        w.EnvChangeBytes(9, new byte[0], session.TransactionDescriptor);
                        session.Commit();
                        break;
                    case 8:
                        w.EnvChangeBytes(10, new byte[0], session.TransactionDescriptor);
                        session.Rollback();
                        break;
                    default:
                        throw new NotSupportedException("transaction request " + request);
                }
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                w.Error(e.Message);
                w.Done(0xFD, 0x0002, 0, 0);
            }
        }

        private void RpcCall(byte[] message, TokenWriter w)
        {
            var r = new TdsReader(message, SkipAllHeaders(message));
            while (!r.End)
            {
                string proc;
                int nameLength = r.UShort();
                if (nameLength == 0xFFFF)
                {
                    int id = r.UShort();
                    // Of the procedure ids only 10, sp_executesql, gets its name; the others, such
                    // as the prepare and execute procedures, get a # name instead of running as
                    // the system procedures SQL Server runs.
                    proc = id == 10 ? "sp_executesql" : "#" + id;
                }
                else proc = r.Chars(nameLength);
                r.UShort();
                var parameters = new List<RpcParameter>();
                while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
                    parameters.Add(r.Parameter());
                RunRpc(proc, parameters, w);
                if (!r.End) r.Byte();
            }
        }

        private void RunRpc(string proc, List<RpcParameter> parameters, TokenWriter w)
        {
            var variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            bool ok;
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // The second argument, the parameter declarations, is skipped, so the values keep
                // the types the client sent rather than the declared ones SQL Server converts them
                // to.
                for (int i = 2; i < parameters.Count; i++) variables[parameters[i].Name.TrimStart('@')] = parameters[i].Value;
                ok = session.ExecuteBatch(Convert.ToString(parameters[0].Value), variables, w, true);
            }
            else
            {
                ok = session.ExecuteProcedure(proc, parameters, variables, w);
            }
            if (ok)
            {
                // The return status is always 0, where SQL Server sends the value of the
                // procedure's RETURN.
                w.ReturnStatus(0);
                for (int i = 0; i < parameters.Count; i++)
                {
                    if (!parameters[i].Output) continue;
                    variables.TryGetValue(parameters[i].Name.TrimStart('@'), out object value);
                    w.ReturnValue(i, parameters[i], value);
                }
            }
            w.Done(0xFE, ok ? 0 : 0x0002, 0, 0);
        }
    }

    /// <summary>A parameter of an RPC call, with its TDS type so that an OUTPUT value goes back in kind.</summary>
    public sealed class RpcParameter
    {
        public string Name;
        public bool Output;
        public byte Type;
        public int MaxLength;
        public byte Scale;
        public object Value;
    }

    /// <summary>Reads the client's messages.</summary>
    internal sealed class TdsReader
    {
        private readonly byte[] data;
        private int pos;

        public TdsReader(byte[] data, int pos)
        {
            this.data = data;
            this.pos = pos;
        }

        public bool End => pos >= data.Length;
        public byte Peek() => data[pos];
        public byte Byte() => data[pos++];
        public int UShort() { int v = BitConverter.ToUInt16(data, pos); pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, pos); pos += 4; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(data, pos, b, 0, n); pos += n; return b; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(data, pos, n * 2); pos += n * 2; return s; }

        public RpcParameter Parameter()
        {
            var p = new RpcParameter { Name = Chars(Byte()) };
            p.Output = (Byte() & 0x01) != 0;
            p.Type = Byte();
            switch (p.Type)
            {
                case 0x26: case 0x68: case 0x6D:
                    p.MaxLength = Byte();
                    p.Value = FixedValue(p.Type, Byte(), 0);
                    break;
                case 0x2A:
                    p.Scale = Byte();
                    p.Value = FixedValue(0x2A, Byte(), p.Scale);
                    break;
                case 0xE7: case 0xA7:
                    p.MaxLength = UShort();
                    Bytes(5);
                    byte[] raw = p.MaxLength == 0xFFFF ? Plp() : ShortLen();
                    p.Value = raw == null ? null : Text(p.Type, raw);
                    break;
                case 0x63:
                    Int();
                    Bytes(5);
                    int length = Int();
                    p.Value = length == -1 ? null : Text(p.Type, Bytes(length));
                    break;
                default:
                    throw new NotSupportedException("parameter type 0x" + p.Type.ToString("X2"));
            }
            return p;
        }

        private static object Text(byte type, byte[] raw)
        {
            // varchar bytes are read as Latin-1 though the announced collation uses code page
            // 1252, so bytes 0x80 to 0x9F, the euro sign among them, come out as control
            // characters.
            return type == 0xA7 ? Encoding.Latin1.GetString(raw) : Encoding.Unicode.GetString(raw);
        }

        private byte[] ShortLen()
        {
            int n = UShort();
            return n == 0xFFFF ? null : Bytes(n);
        }

        private byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(Bytes(8), 0);
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0) return ms.ToArray();
                ms.Write(Bytes(chunk), 0, chunk);
            }
        }

        private object FixedValue(byte type, int length, byte scale)
        {
            if (length == 0) return null;
            byte[] b = Bytes(length);
            switch (type)
            {
                case 0x26:
                    return length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                case 0x68: return b[0] != 0;
                case 0x6D: return BitConverter.ToDouble(b, 0);
                case 0x2A:
                    int timeLength = length - 3;
                    ulong ticks = 0;
                    for (int i = timeLength - 1; i >= 0; i--) ticks = (ticks << 8) | b[i];
                    for (int i = scale; i < 7; i++) ticks *= 10;
                    return Date(b, timeLength).AddTicks((long)ticks);
            }
            throw new NotSupportedException();
        }

        private static DateTime Date(byte[] b, int offset)
        {
            int days = b[offset] | (b[offset + 1] << 8) | (b[offset + 2] << 16);
            return new DateTime(1, 1, 1).AddDays(days);
        }
    }

    /// <summary>Writes the server's tokens.</summary>
    public sealed class TokenWriter
    {
        /// <summary>Latin1_General, case-insensitive (code page 1252).</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly MemoryStream ms = new MemoryStream();

        public byte[] ToArray() => ms.ToArray();
        public void Byte(byte b) => ms.WriteByte(b);
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void UShortBE(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));

        public void BVarChar(string s)
        {
            Byte((byte)s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(3 + 2 * (newValue.Length + oldValue.Length));
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(3 + newValue.Length + oldValue.Length);
            Byte(type);
            Byte((byte)newValue.Length);
            Bytes(newValue);
            Byte((byte)oldValue.Length);
            Bytes(oldValue);
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
        public void Done(byte token, int status, int command, long rowCount)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(rowCount);
        }

        public void Error(string message)
        {
            var body = new TokenWriter();
            // Every error has number 50000, state 1 and class 16, so a client checking
            // SqlException.Number for a particular SQL Server error never finds it.
            body.Int(50000);
            body.Byte(1);
            body.Byte(16);
            body.UShort(message.Length);
            body.Bytes(Encoding.Unicode.GetBytes(message));
            body.BVarChar("standin");
            body.BVarChar("");
            body.Int(1);
            byte[] b = body.ToArray();
            Byte(0xAA);
            UShort(b.Length);
            Bytes(b);
        }

        public void ReturnStatus(int status)
        {
            Byte(0x79);
            Int(status);
        }

        /// <summary>An OUTPUT parameter's value, as text in the varchar or nvarchar the client declared.</summary>
        public void ReturnValue(int ordinal, RpcParameter p, object value)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(p.Name);
            Byte(0x01);
            Int(0);
            UShort(0x0001);
            Byte(p.Type);
            UShort(p.MaxLength);
            Bytes(Collation);
            bool unicode = p.Type == 0xE7;
            string text = value == null ? null : SqlEngine.ToText(value);
            if (text != null && text.Length * (unicode ? 2 : 1) > p.MaxLength)
                text = text.Substring(0, p.MaxLength / (unicode ? 2 : 1));
            byte[] raw = text == null ? null : unicode ? Encoding.Unicode.GetBytes(text) : Encoding.Latin1.GetBytes(text);
            if (raw == null) UShort(0xFFFF);
            else { UShort(raw.Length); Bytes(raw); }
        }

        public void ColumnMetadata(IList<string> names, IList<ColumnType> types)
        {
            Byte(0x81);
            UShort(names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                Int(0);
                UShort(0x0001);
                Column(types[i]);
                BVarChar(names[i].Length > 128 ? names[i].Substring(0, 128) : names[i]);
            }
        }

        private void Column(ColumnType type)
        {
            switch (type)
            {
                case ColumnType.Int: Byte(0x26); Byte(4); break;
                case ColumnType.BigInt: Byte(0x26); Byte(8); break;
                case ColumnType.Bit: Byte(0x68); Byte(1); break;
                case ColumnType.Float: Byte(0x6D); Byte(8); break;
                case ColumnType.DateTime: Byte(0x6F); Byte(8); break;
                // Any kind but the five above goes out as nvarchar(max), so the client reads it as
                // a string where SQL Server would send the column's own type.
                default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
            }
        }

        public void Row(IList<ColumnType> types, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < values.Length; i++) Value(types[i], values[i]);
        }

        private void Value(ColumnType type, object value)
        {
            if (value == null || value is DBNull)
            {
                if (type == ColumnType.Text) Long(-1);
                else Byte(0);
                return;
            }
            switch (type)
            {
                case ColumnType.Int: Byte(4); Int(Convert.ToInt32(value)); break;
                case ColumnType.BigInt: Byte(8); Long(Convert.ToInt64(value)); break;
                case ColumnType.Bit: Byte(1); Byte((byte)(Convert.ToInt64(value) != 0 ? 1 : 0)); break;
                case ColumnType.Float: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); break;
                case ColumnType.DateTime:
                    var d = (DateTime)value;
                    Byte(8);
                    Int((d.Date - new DateTime(1900, 1, 1)).Days);
                    Int((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                default: PlpValue(Encoding.Unicode.GetBytes(SqlEngine.ToText(value))); break;
            }
        }

        private void PlpValue(byte[] raw)
        {
            if (raw == null) { Long(-1); return; }
            Long(raw.Length);
            if (raw.Length > 0) { Int(raw.Length); Bytes(raw); }
            Int(0);
        }
    }

    public enum ColumnType { Int, BigInt, Bit, Float, DateTime, Text }
}
