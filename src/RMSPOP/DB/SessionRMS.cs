namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// A session on the store database.
    /// </summary>
    public class SessionRMS
    {
        public SessionRMS(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }
    }
}
