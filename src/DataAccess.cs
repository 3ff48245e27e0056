/*
 * Bundles the database helpers for one session and application id into a single object. Each
 * helper is created once in the constructor, and the properties always return those same
 * instances.
 */
using MELDADEX.POP.Common;
 
using System.Data.SqlClient;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.Forms;
namespace MELDADEX.POP.DB
{
    /// <summary>
    /// Data Access to database
    /// </summary>
    public class DataAccess
    {
        public class Const
        {
            public static double DB_VERSION = 7.5;
        }

        private SessionApp Session;
        private DbRecord dbRecordInstance;
        private DbGateway dbGatewayInstance;
        private ConfigMng configMngInstance;
        private ObjectBroker objectBrokerInstance;

        /// <summary>
        /// Every helper except ObjectBroker receives the session. ConfigMng also receives appid, so
        /// Config reads and writes only that application's settings.
        /// </summary>
        public DataAccess(SessionApp session, int appid)
        {
            this.Session = session;
            configMngInstance = new ConfigMng(session, appid);
            dbGatewayInstance = new DbGateway(session);
            dbRecordInstance = new DbRecord(session);
            objectBrokerInstance = new ObjectBroker();

        }

        public DbRecord Record
        {
            get { return dbRecordInstance; }
        }
        public DbGateway GW
        {
            get { return dbGatewayInstance; }
        }

        public ConfigMng Config
        {
            get { return configMngInstance; }
        }

        public ObjectBroker DO
        {
            get { return objectBrokerInstance; }
        }
    }
}
