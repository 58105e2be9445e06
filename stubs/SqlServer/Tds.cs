// Stand-in for Microsoft SQL Server: the TDS connection (packets, PRELOGIN, LOGIN7, batches, RPC, transactions)
// and the tokens it answers with.
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace SqlServer;

/// <summary>
/// Answers one TDS client over a stream. TdsConnection reads packets and handles PRELOGIN, where
/// PreLoginFrames carries the TLS handshake inside PRELOGIN packets. It then handles LOGIN7, batch,
/// RPC, bulk-load and transaction requests, passes the SQL work to a Session, and sends the tokens
/// built by Out back in packets of the negotiated size. After login, a reader thread queues the
/// requests so that an attention can interrupt the one running.
/// </summary>
sealed record Column(string Name, SqlType Type, bool Identity = false);

sealed class Param
{
    public string Name;
    public bool Output;
    public SqlType Type;
    public object Value;
}

/// <summary>The tokens of one answer, written one after the other.</summary>
sealed class Out
{
    public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    public readonly MemoryStream Ms = new();
    readonly BinaryWriter w;

    public Out() { w = new BinaryWriter(Ms); }

    static void BVarchar(BinaryWriter w, string s)
    {
        s ??= "";
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }

    void Token(byte token, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        body(new BinaryWriter(ms));
        w.Write(token);
        w.Write((ushort)ms.Length);
        w.Write(ms.ToArray());
    }

    public void ColMetadata(List<Column> cols)
    {
        w.Write((byte)0x81);
        w.Write((ushort)cols.Count);
        foreach (var c in cols)
        {
            w.Write(c.Type.RowVersion ? 80 : 0); // user type (80: timestamp)
            w.Write((ushort)(c.Identity ? 0x0019 : 0x0009)); // [identity,] nullable, updatable unknown
            c.Type.WriteInfo(w);
            BVarchar(w, c.Name);
        }
    }

    public void Row(List<Column> cols, object[] values)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(w, values[i]);
    }

    public void Done(byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    public void Error(int number, string message, byte cls, string proc, bool info = false) => Token(info ? (byte)0xAB : (byte)0xAA, b =>
    {
        b.Write(number);
        b.Write((byte)1);
        b.Write(cls);
        b.Write((ushort)message.Length);
        b.Write(Encoding.Unicode.GetBytes(message));
        BVarchar(b, Environment.MachineName);
        BVarchar(b, proc);
        // In this stub the error state and the line number are always 1, whereas SQL Server
        // reports the real state and the line of the batch that raised the message.
        b.Write(1);
    });

    public void EnvChange(byte type, string newValue, string oldValue) => Token(0xE3, b =>
    {
        b.Write(type);
        BVarchar(b, newValue);
        BVarchar(b, oldValue);
    });

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Token(0xE3, b =>
    {
        b.Write(type);
        b.Write((byte)newValue.Length);
        b.Write(newValue);
        b.Write((byte)oldValue.Length);
        b.Write(oldValue);
    });

    public void LoginAck() => Token(0xAD, b =>
    {
        b.Write((byte)1);
        b.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
        // The program name and the version 13.0.1601 are fixed in this stub, whereas SQL Server
        // reports its own name and build.
        BVarchar(b, "SQL Server stand-in");
        b.Write(new byte[] { 13, 0, 0x06, 0x41 });     // 13.0.1601
    });

    public void ReturnStatus(int status)
    {
        w.Write((byte)0x79);
        w.Write(status);
    }

    public void ReturnValue(ushort ordinal, string name, SqlType type, object value)
    {
        w.Write((byte)0xAC);
        w.Write(ordinal);
        BVarchar(w, name);
        w.Write((byte)1);
        w.Write(0);
        w.Write((ushort)0x0009);
        type.WriteInfo(w);
        type.WriteValue(w, value);
    }
}

/// <summary>One client connection: reads its requests and sends the answers in packets.</summary>
sealed class TdsConnection
{
    static readonly Lazy<X509Certificate2> Certificate = new(() =>
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(10));
    });

    Stream s;
    readonly string dataDir;
    int packetSize = 4096;
    byte packetId;
    Session session;

    public TdsConnection(Stream stream, string dataDir) { s = stream; this.dataDir = dataDir; }

    public void Run()
    {
        try
        {
            while (session == null) // PRELOGIN, TLS and LOGIN7, one after the other
                if (!Read(out var type, out var status, out var msg) || !Handle(type, status, msg)) return;
            // After the login a thread of its own reads the requests, so that an attention can interrupt a running one.
            new Thread(() =>
            {
                try
                {
                    while (Read(out var type, out var status, out var msg))
                    {
                        lock (requests)
                            if (type == 6 && busy) { attention = true; session.Interrupt(); continue; }
                        requests.Add((type, status, msg));
                    }
                }
                catch (Exception) { } // the client went away, or sent what is no TDS
                requests.CompleteAdding();
            }) { IsBackground = true }.Start();
            foreach (var (type, status, msg) in requests.GetConsumingEnumerable()) Handle(type, status, msg);
        }
        catch (Exception) { } // the connection ends; the server goes on
        finally { session?.Dispose(); }
    }

    readonly BlockingCollection<(byte type, byte status, byte[] msg)> requests = new();
    bool busy, attention;

    /// <summary>Answers one request; false when the login failed and the connection ends.</summary>
    bool Handle(byte type, byte status, byte[] msg)
    {
        var o = new Out();
        if (type == 6) { o.Done(Out.DONE, 0x20, 0, 0); Send(o); return true; } // attention after the answer
        lock (requests) busy = true;
        lock (session?.Gate ?? o) // another session's write may run on this session's connection between its requests (Session.Statement)
        try
        {
            // RESETCONNECTION (0x08), or RESETCONNECTIONSKIPTRAN (0x10): a pooled connection still enlisted in a System.Transactions transaction keeps it
            if (session != null && (status & 0x18) != 0) session.Reset(o, keepTransaction: (status & 0x10) != 0);
            switch (type)
            {
                case 0x12:
                    if (PreLogin(msg, o))
                    {
                        // The client asks for encryption: TLS, whose handshake travels in PRELOGIN packets.
                        Send(o);
                        o.Ms.SetLength(0);
                        var frames = new PreLoginFrames(s);
                        var tls = new SslStream(frames);
                        tls.AuthenticateAsServer(Certificate.Value, false, System.Security.Authentication.SslProtocols.Tls12, false);
                        frames.Framing = false;
                        s = tls;
                    }
                    break;
                case 0x10: if (!Login(msg, o)) { Send(o); return false; } break;
                case 0x01: session.Batch(Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg)), o); break;
                case 0x03: Rpc(msg, o); break;
                case 0x0E: Transaction(msg, o); break;
                case 0x07: session.BulkLoad(msg, o); break;
                default: throw new SqlError(40000, $"The stand-in does not take TDS requests of type {type}.");
            }
        }
        catch (Exception e) when (e is not IOException)
        {
            var error = e as SqlError ?? new SqlError(40000, e.Message);
            o.Error(error.Number, error.Message, error.Class, "");
            o.Done(Out.DONE, 2, 0, 0);
        }
        lock (requests)
        {
            busy = false;
            if (attention) o.Done(Out.DONE, 0x20, 0, 0);
            attention = false;
        }
        if (o.Ms.Length > 0) Send(o);
        return true;
    }

    bool Read(out byte type, out byte status, out byte[] msg)
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        type = status = 0;
        for (bool first = true; ; first = false)
        {
            if (!Fill(h, first)) { msg = null; return false; }
            if (first) { type = h[0]; status = h[1]; }
            var body = new byte[BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2)) - 8];
            if (!Fill(body, false)) throw new EndOfStreamException();
            ms.Write(body);
            if ((h[1] & 1) != 0) break;
        }
        msg = ms.ToArray();
        return true;
    }

    bool Fill(byte[] buf, bool eofOk)
    {
        for (int got = 0, n; got < buf.Length; got += n)
        {
            n = s.Read(buf, got, buf.Length - got);
            if (n == 0)
            {
                if (eofOk && got == 0) return false;
                throw new EndOfStreamException();
            }
        }
        return true;
    }

    void Send(Out o)
    {
        var data = o.Ms.ToArray();
        int chunk = packetSize - 8, pos = 0;
        do
        {
            int n = Math.Min(chunk, data.Length - pos);
            var p = new byte[n + 8]; // one write a packet: under TLS, one record
            p[0] = 4;
            p[1] = (byte)(pos + n >= data.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(p.AsSpan(2), (ushort)(n + 8));
            p[5] = 51;
            p[6] = ++packetId;
            Array.Copy(data, pos, p, 8, n);
            s.Write(p);
            pos += n;
        } while (pos < data.Length);
        s.Flush();
    }

    static int Headers(byte[] msg)
    {
        int n = msg.Length >= 4 ? BitConverter.ToInt32(msg, 0) : 0;
        return n >= 4 && n <= msg.Length ? n : 0;
    }

    /// <summary>Answers PRELOGIN; true when the client wants the connection encrypted.</summary>
    bool PreLogin(byte[] m, Out o)
    {
        bool encrypt = false;
        // If the client does not ask for encryption, this stub answers "not supported" and leaves
        // the login unencrypted, whereas SQL Server answers "off" and still encrypts the LOGIN7
        // packet. MARS is always answered as off.
        for (int i = 0; i + 4 < m.Length && m[i] != 0xFF; i += 5)
            if (m[i] == 1) encrypt = m[BinaryPrimitives.ReadUInt16BigEndian(m.AsSpan(i + 1))] is 1 or 3;
        // VERSION, ENCRYPTION (on when asked for, else not supported), INSTOPT, THREADID, MARS (off)
        var options = new (byte id, byte[] data)[]
        {
            (0, new byte[] { 13, 0, 0x06, 0x41, 0, 0 }), (1, new byte[] { (byte)(encrypt ? 1 : 2) }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }),
        };
        var w = new BinaryWriter(o.Ms);
        int offset = options.Length * 5 + 1;
        foreach (var (id, data) in options)
        {
            w.Write(id);
            w.Write(BinaryPrimitives.ReverseEndianness((ushort)offset));
            w.Write(BinaryPrimitives.ReverseEndianness((ushort)data.Length));
            offset += data.Length;
        }
        w.Write((byte)0xFF);
        foreach (var (_, data) in options) w.Write(data);
        return encrypt;
    }

    bool Login(byte[] m, Out o)
    {
        string Str(int at) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        int requested = BitConverter.ToInt32(m, 8);
        session = new Session(dataDir);
        try
        {
            session.Kill = () => s.Dispose();
            session.Login(Str(68), Str(36), Str(48), BitConverter.ToInt32(m, 16));
        }
        catch (SqlError e)
        {
            o.Error(e.Number, e.Message, 11, "");
            o.Error(18456, $"Login failed for user '{Str(40)}'.", 14, "");
            o.Done(Out.DONE, 2, 0, 0);
            return false;
        }
        o.EnvChange(1, session.Database, "master");
        o.Error(5701, $"Changed database context to '{session.Database}'.", 0, "", info: true);
        o.EnvChange(7, SqlType.Collation, Array.Empty<byte>());
        o.LoginAck();
        int size = requested >= 512 && requested <= 32767 ? requested : 4096;
        o.EnvChange(4, size.ToString(), "4096");
        o.Done(Out.DONE, 0, 0, 0);
        Send(o);
        o.Ms.SetLength(0);
        packetSize = size;
        return true;
    }

    void Rpc(byte[] m, Out o)
    {
        var r = new BinaryReader(new MemoryStream(m));
        r.BaseStream.Position = Headers(m);
        while (r.BaseStream.Position < m.Length)
        {
            int len = r.ReadUInt16();
            string name = len == 0xFFFF
                ? r.ReadUInt16() switch { 10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare", var id => "proc id " + id }
                : Encoding.Unicode.GetString(r.ReadBytes(len * 2));
            r.ReadUInt16(); // option flags
            var ps = new List<Param>();
            while (r.BaseStream.Position < m.Length && m[r.BaseStream.Position] is not (0xFF or 0x80 or 0xFE))
            {
                var p = new Param { Name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)) };
                p.Output = (r.ReadByte() & 1) != 0;
                p.Type = SqlType.Read(r, out p.Value);
                ps.Add(p);
            }
            if (r.BaseStream.Position < m.Length) r.ReadByte();
            session.Rpc(name, ps, o, r.BaseStream.Position >= m.Length);
        }
    }

    void Transaction(byte[] m, Out o)
    {
        int at = Headers(m);
        int request = BitConverter.ToUInt16(m, at);
        switch (request)
        {
            case 5: session.Begin(o); break;
            case 7: case 8:
            {
                if (request == 7) session.Commit(o); else session.Rollback(o);
                int nameLen = m[at + 2];
                if (at + 3 + nameLen * 2 < m.Length && m[at + 3 + nameLen * 2] == 1) session.Begin(o);
                break;
            }
            // This stub accepts a save point request and does nothing with it, whereas SQL Server
            // records the save point so that a later rollback can return to it.
            case 9: break; // save point
            default: throw new SqlError(40000, $"The stand-in does not take transaction requests of type {request}.");
        }
        o.Done(Out.DONE, 0, 0, 0);
    }
}

/// <summary>Carries the TLS handshake inside PRELOGIN packets; after it, passes the bytes through.</summary>
sealed class PreLoginFrames : Stream
{
    readonly Stream inner;
    byte[] packet = Array.Empty<byte>();
    int at;
    public bool Framing = true;

    public PreLoginFrames(Stream inner) { this.inner = inner; }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (!Framing) return inner.Read(buffer, offset, count);
        if (at == packet.Length)
        {
            var h = new byte[8];
            inner.ReadExactly(h);
            packet = new byte[BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2)) - 8];
            inner.ReadExactly(packet);
            at = 0;
        }
        int n = Math.Min(count, packet.Length - at);
        Array.Copy(packet, at, buffer, offset, n);
        at += n;
        return n;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (!Framing) { inner.Write(buffer, offset, count); return; }
        var h = new byte[8];
        h[0] = 0x12;
        h[1] = 1;
        BinaryPrimitives.WriteUInt16BigEndian(h.AsSpan(2), (ushort)(count + 8));
        inner.Write(h);
        inner.Write(buffer, offset, count);
    }

    public override void Flush() => inner.Flush();
    public override bool CanRead => true;
    public override bool CanWrite => true;
    public override bool CanSeek => false;
    public override long Length => throw new NotSupportedException();
    public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
    public override void SetLength(long value) => throw new NotSupportedException();
}
