namespace Cysafen.Knight.WebServicesHelp
{
    /// <summary>
    /// 页面直接使用的数据库操作
    /// </summary>
    public class DB : Cysafen.Knight.InnerService.DbService
    {
    }
}
