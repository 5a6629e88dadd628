using System;
using System.Collections.Generic;
using System.Data;
using Cysafen.Knight.Core.Database;

namespace Cysafen.Knight.Core.KnightConfig
{
    /// <summary>
    /// 定时备份计划
    /// </summary>
    [Serializable]
    public class TimingBackupInfo
    {
        public int Id { get; set; }
        /// <summary>
        /// 数据库类型 0:MySQL 1:MsSQL
        /// </summary>
        public int DbType { get; set; }
        public string DBName { get; set; }
        /// <summary>
        /// 备份文件所在的目录
        /// </summary>
        public string Command { get; set; }
        /// <summary>
        /// 0:有效 1:已完成
        /// </summary>
        public int State { get; set; }
        /// <summary>
        /// 0:今天未备份 1:今天已备份
        /// </summary>
        public int IsBackUp { get; set; }
        /// <summary>
        /// 0:每天 1:每周 2:一次性
        /// </summary>
        public int BackUpType { get; set; }
        public string ExecTime { get; set; }
    }

    /// <summary>
    /// 定时备份计划的存取
    /// </summary>
    public class KnightConfig
    {
        public IList<TimingBackupInfo> GetBackUpList()
        {
            IList<TimingBackupInfo> list = new List<TimingBackupInfo>();
            DataTable table = SqlHelper.executeAccessDataTable("select Id,DbType,DBName,Command,State,IsBackUp,BackUpType,ExecTime from timingbackup order by Id");
            foreach (DataRow row in table.Rows)
            {
                TimingBackupInfo info = new TimingBackupInfo();
                info.Id = Convert.ToInt32(row["Id"]);
                info.DbType = Convert.ToInt32(row["DbType"]);
                info.DBName = Convert.ToString(row["DBName"]);
                info.Command = Convert.ToString(row["Command"]);
                info.State = Convert.ToInt32(row["State"]);
                info.IsBackUp = Convert.ToInt32(row["IsBackUp"]);
                info.BackUpType = Convert.ToInt32(row["BackUpType"]);
                info.ExecTime = Convert.ToString(row["ExecTime"]);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 计划已完成,不再执行
        /// </summary>
        public bool UpdateBackupState(int id)
        {
            return SqlHelper.executeAccessSql("update timingbackup set State=1 where Id=@p0", id) > 0;
        }

        /// <summary>
        /// 计划今天已备份
        /// </summary>
        public bool UpdateBackupIsBakup(int id)
        {
            return SqlHelper.executeAccessSql("update timingbackup set IsBackUp=1 where Id=@p0", id) > 0;
        }

        /// <summary>
        /// 新的一天,所有计划重置为未备份
        /// </summary>
        public bool UpdateIsBakup()
        {
            return SqlHelper.executeAccessSql("update timingbackup set IsBackUp=0") >= 0;
        }

        public bool InsertTimingBack(TimingBackupInfo model)
        {
            return SqlHelper.executeAccessSql("insert into timingbackup(DbType,DBName,Command,State,IsBackUp,BackUpType,ExecTime) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
                model.DbType, model.DBName, model.Command, model.State, model.IsBackUp, model.BackUpType, model.ExecTime) > 0;
        }
    }
}
