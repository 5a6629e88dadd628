namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DatabaseType
    {
        MySQL = 0,
        MsSQL = 1
    }
}
