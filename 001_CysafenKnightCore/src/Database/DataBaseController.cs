using System.Data;
using Cysafen.Knight.Core.System;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 数据库操作
    /// </summary>
    public abstract class DataBaseController
    {
        public static DataBaseController GetInstance(DatabaseType type)
        {
            if (type == DatabaseType.MsSQL)
                return new MsSqlController();
            return new MySqlController();
        }

        /// <summary>
        /// 数据库的Windows服务名
        /// </summary>
        protected abstract string ServiceName { get; }

        /// <summary>
        /// 是否安装了数据库服务
        /// </summary>
        public bool Exist()
        {
            return SystemService.ExistService(ServiceName);
        }

        /// <summary>
        /// 数据库服务是否已启动
        /// </summary>
        public bool State()
        {
            return SystemService.IsRunning(ServiceName);
        }

        /// <summary>
        /// 启动或停止数据库服务
        /// </summary>
        public bool Status(bool start)
        {
            if (start)
                CommonCommand.StartService(ServiceName);
            else
                CommonCommand.StopService(ServiceName);
            return State() == start;
        }

        /// <summary>
        /// 备份数据库到文件
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <param name="file">备份文件</param>
        /// <param name="flag">MySQL:压缩备份文件;MsSQL:差异备份</param>
        public abstract bool DataBaseBak(string dbName, string file, bool flag);

        public abstract DataSet Databases();

        /// <summary>
        /// 数据文件的默认目录
        /// </summary>
        public abstract string DataBasePath();

        /// <summary>
        /// 创建数据库,大小以MB计
        /// </summary>
        public abstract bool DataBaseCrt(string dbName, int dbSize, string path, int logSize);

        /// <summary>
        /// 由数据文件附加数据库(MySQL:目录中的表文件;MsSQL:mdf文件)
        /// </summary>
        public abstract bool DataBaseAttach(string dbName, string path);

        public abstract bool DataBaseRecover(string dbName, string file);

        public abstract bool ExecNonQuery(string sql);

        /// <summary>
        /// 收缩数据库
        /// </summary>
        public abstract bool DataBaseZip(string dbName);

        public abstract bool DataBaseExists(string dbName);

        /// <summary>
        /// 创建能使用该数据库的用户
        /// </summary>
        public abstract bool DataBaseUserCrt(string userName, string pwd, string dbName);
    }
}
