/*
 * Holds four string paths as a serializable settings object: an installation path and a backup
 * path for each of MSSQL and MySQL. It has plain get/set properties and no validation or defaults.
 */
using System;

namespace Cysafen.Knight.KnightWeb.Common
{
    /// <summary>
    /// [Serializable] lets the runtime's serializers write instances. Each property only reads or
    /// writes its backing field, so a path that was never set stays null.
    /// </summary>
    [Serializable]
    public class DatabaseSetting
    {
        private string _mssqlPath;
        private string _mssqlBakPath;
        private string _mysqlPath;
        private string _mysqlBakPath;
        /// <summary>
        /// MSSQLq路径
        /// </summary>
        public string MssqlPath
        {
            get { return _mssqlPath; }
            set { _mssqlPath = value; }
        }

        /// <summary>
        /// MSSQL备份路径
        /// </summary>
        public string MssqlBakPath
        {
            get { return _mssqlBakPath; }
            set { _mssqlBakPath = value; }
        }
        /// <summary>
        /// MYSQL路径
        /// </summary>
        public string MysqlPath
        {
            get { return _mysqlPath; }
            set { _mysqlPath = value; }
        }
        /// <summary>
        /// MYSQL备份路径
        /// </summary>
        public string MysqlBakPath
        {
            get { return _mysqlBakPath; }
            set { _mysqlBakPath = value; }
        }
    }
}
