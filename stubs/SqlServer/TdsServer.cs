// Stand-in for Microsoft SQL Server, for this project's tests and example.
// TdsServer listens on 127.0.0.1 and serves each client connection (a TDS session) on its own thread.
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

/// <summary>
/// A stand-in for Microsoft SQL Server: speaks TDS 7.4 on loopback to System.Data.SqlClient and runs the
/// T-SQL it receives on SQLite, one SQLite file per database in the data folder.
/// </summary>
public sealed class TdsServer : IDisposable
{
    readonly string _dataFolder;
    readonly int _requestedPort;
    readonly Dictionary<string, Database> _databases = new(StringComparer.OrdinalIgnoreCase);
    readonly List<Session> _sessions = new();
    TcpListener _listener;
    Thread _acceptThread;
    volatile bool _stopping;
    int _nextSpid = 51;

    /// <param name="dataFolder">Folder of the SQLite files, one per database name (created if missing).</param>
    /// <param name="port">TCP port on 127.0.0.1; 0 picks a free one (read it from <see cref="Port"/> after Start).</param>
    public TdsServer(string dataFolder, int port = 0)
    {
        _dataFolder = Path.GetFullPath(dataFolder);
        _requestedPort = port;
    }

    /// <summary>The port the server listens on (after Start).</summary>
    public int Port { get; private set; }

    public string DataFolder => _dataFolder;

    public void Start()
    {
        Directory.CreateDirectory(_dataFolder);
        _listener = new TcpListener(IPAddress.Loopback, _requestedPort);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "TdsServer accept" };
        _acceptThread.Start();
    }

    void AcceptLoop()
    {
        while (!_stopping)
        {
            TcpClient client;
            try { client = _listener.AcceptTcpClient(); }
            catch (Exception) { if (_stopping) return; continue; }
            client.NoDelay = true;
            var session = new Session(this, client, Interlocked.Increment(ref _nextSpid));
            lock (_sessions) _sessions.Add(session);
            new Thread(() =>
            {
                try { session.Run(); }
                finally { lock (_sessions) _sessions.Remove(session); session.Dispose(); }
            }) { IsBackground = true, Name = "TdsServer session" }.Start();
        }
    }

    /// <summary>The database of that name; its file is created when missing and create is true.</summary>
    internal Database GetDatabase(string name, bool create)
    {
        if (string.IsNullOrWhiteSpace(name)) name = "master";
        lock (_databases)
        {
            if (_databases.TryGetValue(name, out var db)) return db;
            string path = Path.Combine(_dataFolder, FileName(name));
            if (!File.Exists(path) && !create) return null;
            db = new Database(name, path);
            _databases[name] = db;
            return db;
        }
    }

    internal bool DatabaseExists(string name)
    {
        lock (_databases) return _databases.ContainsKey(name) || File.Exists(Path.Combine(_dataFolder, FileName(name)));
    }

    static string FileName(string name)
    {
        var chars = name.ToLowerInvariant().Select(c => char.IsLetterOrDigit(c) || c is '_' or '-' or '.' ? c : '_').ToArray();
        return new string(chars) + ".sqlite";
    }

    public void Dispose()
    {
        _stopping = true;
        try { _listener?.Stop(); } catch (Exception) { }
        Session[] open;
        lock (_sessions) open = _sessions.ToArray();
        foreach (var s in open) s.Dispose();
        _acceptThread?.Join(2000);
    }
}
