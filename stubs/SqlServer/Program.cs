// Stand-in for Microsoft SQL Server, for this project's tests and example.
// Usage: dotnet run --project stubs/SqlServer -- --port 14330 --data ./data
namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = 14330;
        string data = "./data";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--data") data = args[++i];
        }
        using var server = new TdsServer(data, port);
        server.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1,{server.Port} (data folder {server.DataFolder})");
        Console.Out.Flush();
        var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();
        stop.Wait();
        return 0;
    }
}
