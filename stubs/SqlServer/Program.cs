// Stand-in for Microsoft SQL Server: listens for TDS on 127.0.0.1:1433, answers SQL Browser requests on UDP 1434,
// and keeps each database in a SQLite file of the data folder.
//   dotnet SqlServer.dll [--data DIR]                  serve (DIR defaults to data/sql)
//   dotnet SqlServer.dll [--data DIR] --load FILE DB   run a script (batches split at GO lines) in database DB, made if missing
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using SqlServer;

string dataDir = "data/sql", load = null, loadDb = null;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--data") dataDir = args[++i];
    else if (args[i] == "--load") { load = args[++i]; loadDb = args[++i]; }
    else { Console.Error.WriteLine("usage: SqlServer [--data DIR] [--load FILE DATABASE]"); return 2; }
}
dataDir = Path.GetFullPath(dataDir);
Directory.CreateDirectory(dataDir);

if (load != null)
{
    using var session = new Session(dataDir);
    session.Login("master");
    var o = new Out();
    session.Batch($"IF DB_ID('{loadDb.Replace("'", "''")}') IS NULL CREATE DATABASE [{loadDb.Replace("]", "]]")}]", o);
    session.Batch($"USE [{loadDb.Replace("]", "]]")}]", o);
    foreach (var batch in Regex.Split(File.ReadAllText(load), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        if (!string.IsNullOrWhiteSpace(batch)) session.Batch(batch, o);
    foreach (var e in session.Errors) Console.Error.WriteLine(e);
    Console.WriteLine($"{load}: loaded into {loadDb} with {session.Errors.Count} error(s)");
    return session.Errors.Count == 0 ? 0 : 1;
}

var listeners = new List<TcpListener>();
foreach (var address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
{
    try
    {
        var l = new TcpListener(address, 1433);
        l.Start();
        listeners.Add(l);
        _ = Browser(address);
    }
    catch (SocketException e) when (address.Equals(IPAddress.IPv6Loopback) && e.SocketErrorCode != SocketError.AddressAlreadyInUse) { }
}
Console.WriteLine($"SQL Server stand-in: TDS on 127.0.0.1:1433, SQL Browser on UDP 1434, databases in {dataDir}");
await Task.WhenAll(listeners.Select(async l =>
{
    while (true)
    {
        var client = await l.AcceptTcpClientAsync();
        client.NoDelay = true;
        new Thread(() =>
        {
            using (client) new TdsConnection(client.GetStream(), dataDir).Run();
        }) { IsBackground = true }.Start();
    }
}));
return 0;

// SQL Server Resolution Protocol: every instance name that a client asks for is this server on port 1433.
async Task Browser(IPAddress address)
{
    using var udp = new UdpClient(new IPEndPoint(address, 1434));
    while (true)
    {
        var r = await udp.ReceiveAsync();
        var q = r.Buffer;
        byte[] answer;
        if (q.Length > 0 && q[0] == 0x0F) answer = new byte[] { 5, 6, 0, 1, 0x99, 0x05 }; // DAC port
        else if (q.Length > 0 && q[0] is 2 or 3 or 4)
        {
            var instance = q[0] == 4 ? Encoding.ASCII.GetString(q, 1, q.Length - 1).TrimEnd('\0') : "MSSQLSERVER";
            var text = Encoding.ASCII.GetBytes($"ServerName;{Environment.MachineName};InstanceName;{instance};IsClustered;No;Version;13.0.1601.5;tcp;1433;;");
            answer = new byte[] { 5, (byte)text.Length, (byte)(text.Length >> 8) }.Concat(text).ToArray();
        }
        else continue;
        await udp.SendAsync(answer, r.RemoteEndPoint);
    }
}
