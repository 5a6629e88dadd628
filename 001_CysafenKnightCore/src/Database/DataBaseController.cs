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
        /// 备份数据库到文件
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <param name="file">备份文件</param>
        /// <param name="flag">MySQL:压缩备份文件;MsSQL:差异备份</param>
        public abstract bool DataBaseBak(string dbName, string file, bool flag);
    }
}
