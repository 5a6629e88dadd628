/*
 * Exposes database administration as SOAP web methods, each bound through SoapHeader to the
 * UserHeaderValue field so callers must send a UserHeader. Methods taking a DatabaseType hand
 * every argument unchanged to the controller that DataBaseController.GetInstance returns for that
 * type, and return its result as is. MySQL-only operations instead build a new MySqlController for
 * each call, so this class keeps no controller between requests. Nothing here checks or transforms
 * input: names, paths, sizes and SQL text reach the controllers exactly as sent.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using Cysafen.Knight.Core.Database;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 数据库(MySQL、MsSQL)
    /// </summary>
    public partial class InService
    {
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MySQLExist()
        {
            return DataBaseController.GetInstance(DatabaseType.MySQL).Exist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MySQLState()
        {
            return DataBaseController.GetInstance(DatabaseType.MySQL).State();
        }

        /// <summary>
        /// Goes to MySqlController directly rather than through the type-keyed DataBaseController,
        /// unlike MySQLExist and MySQLState above.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MySQLConfigureExist()
        {
            return new MySqlController().ConfigureExist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MsSQLExist()
        {
            return DataBaseController.GetInstance(DatabaseType.MsSQL).Exist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MsSQLState()
        {
            return DataBaseController.GetInstance(DatabaseType.MsSQL).State();
        }

        /// <summary>
        /// The start flag is passed through untouched; what true and false mean is decided by the
        /// controller's Status method.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DatabaseStatus(DatabaseType type, bool start)
        {
            return DataBaseController.GetInstance(type).Status(start);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public DataSet Databases(DatabaseType type)
        {
            return DataBaseController.GetInstance(type).Databases();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string DataBasePath(DatabaseType type)
        {
            return DataBaseController.GetInstance(type).DataBasePath();
        }

        /// <summary>
        /// dbSize and logSize are forwarded as plain integers; their unit and any limits belong to
        /// the controller.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DataBaseCrt(DatabaseType type, string dbName, int dbSize, string path, int logSize)
        {
            return DataBaseController.GetInstance(type).DataBaseCrt(dbName, dbSize, path, logSize);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DataBaseAttach(DatabaseType type, string dbName, string path)
        {
            return DataBaseController.GetInstance(type).DataBaseAttach(dbName, path);
        }

        /// <summary>
        /// flag is forwarded to the controller's DataBaseBak unchanged; its meaning is not set
        /// here.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DataBaseBak(DatabaseType type, string dbName, string path, bool flag)
        {
            return DataBaseController.GetInstance(type).DataBaseBak(dbName, path, flag);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DataBaseRecover(DatabaseType type, string dbName, string file)
        {
            return DataBaseController.GetInstance(type).DataBaseRecover(dbName, file);
        }

        /// <summary>
        /// The sql string is run as given against the chosen database type, and the bool result
        /// comes straight from the controller.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool ExecNonQuery(DatabaseType type, string sql)
        {
            return DataBaseController.GetInstance(type).ExecNonQuery(sql);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DataBaseZip(DatabaseType type, string dbName)
        {
            return DataBaseController.GetInstance(type).DataBaseZip(dbName);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DataBaseExists(DatabaseType type, string dbName)
        {
            return DataBaseController.GetInstance(type).DataBaseExists(dbName);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DataBaseUserCrt(DatabaseType type, string userName, string pwd, string dbName)
        {
            return DataBaseController.GetInstance(type).DataBaseUserCrt(userName, pwd, dbName);
        }

        /// <summary>
        /// All MySQL connection settings are passed in one call; port is an int and is not
        /// range-checked here.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MySqlConfig(string server, string userName, string pwd, int port, string name)
        {
            return new MySqlController().Config(server, userName, pwd, port, name);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string MySqlVer()
        {
            return new MySqlController().Version();
        }

        /// <summary>
        /// Returns the same MySqlController.Version() value as MySqlVer, so both methods give
        /// identical results.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public string MySqlVerion()
        {
            return new MySqlController().Version();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string MySqlPath()
        {
            return new MySqlController().InstallPath();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public int MySqlListenPort()
        {
            return new MySqlController().ListenPort();
        }

        /// <summary>
        /// The new port is passed unchecked, and the controller decides whether it is applied.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MySqlListenPortSetting(int port)
        {
            return new MySqlController().ListenPortSetting(port);
        }

        /// <summary>
        /// Takes only the new password and no user name, leaving the target account to
        /// MySqlController.PwdReSet.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool MySQLPwdReSet(string pwd)
        {
            return new MySqlController().PwdReSet(pwd);
        }
    }
}
