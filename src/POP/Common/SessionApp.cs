using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.Common
{
    /// <summary>
    /// The purchasing application's session: the store database, the settings and the texts of
    /// the application.
    /// </summary>
    public class SessionApp : SessionRMS
    {
        public SessionApp(string connectionString) : base(connectionString)
        {
            Config = new ConfigApp();
            TextApp = new Resource("MELDADEX.POP.Common.TextApp", typeof(SessionApp).Assembly);
        }

        public ConfigApp Config { get; set; }

        public Resource TextApp { get; }
    }
}
