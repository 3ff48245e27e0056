namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// Kind of store database the application runs against.
    /// </summary>
    public enum StoreDatabaseType
    {
        SqlServer = 0,
        Access = 1
    }

    /// <summary>
    /// Settings of the running store, set by the application that hosts this library.
    /// </summary>
    public class StoreConfiguration
    {
        public StoreDatabaseType StoreType { get; set; } = StoreDatabaseType.SqlServer;
        public int StoreID { get; set; }
    }

    /// <summary>
    /// The application's session, shared by every part of the process.
    /// </summary>
    public static class ApplicationSession
    {
        public static StoreConfiguration Configuration { get; set; } = new StoreConfiguration();
    }
}
