/*
 * Maps one per-user row of CE_ErpNoticeCell for a notice. A row holds the notice's ID in nid, the
 * user in uid, a 0/1 IsRead flag and the time the notice was read. DelByNid removes every row for
 * one notice, and Del removes a single row by its own id.
 */
using Castle.ActiveRecord;
using System;
using System.Text;

namespace IxteNix
{
    [ActiveRecord("CE_ErpNoticeCell")]
    public class CeErpNoticeCell : ComBase<CeErpNoticeCell>
    {
        /// <summary>
        /// id
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        #region 外键
        /// <summary>
        /// 外键
        /// </summary>
        [Property]
        virtual public int nid
        {
            get { return _nid; }
            set { _nid = value; }
        }
        /// <summary>
        /// Holds the ID of the CE_ErpNotice row this entry belongs to.
        /// </summary>
        private int _nid = 0;
        #endregion

        #region 0未读，1已读
        /// <summary>
        /// 0未读，1已读
        /// </summary>
        [Property]
        virtual public int IsRead
        {
            get { return _isRead; }
            set { _isRead = value; }
        }
        private int _isRead = 0;
        #endregion
        #region 查看时间
        /// <summary>
        /// 查看时间
        /// </summary>
        [Property]
        virtual public DateTime? ReadTime { get; set; }
        #endregion

        #region uid
        /// <summary>
        /// uid
        /// </summary>
        [Property]
        virtual public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private int _uid = 0;
        #endregion


        #region 删除CeErpNoticeCell对象
        /// <summary>
        /// 删除CeErpNoticeCell对象
        /// </summary>
        public static void DelByNid(object id)
        {
            // Deletes all user rows for one notice, matching on nid rather than id. A null or
            // non-numeric id returns without running any SQL.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpNoticeCell where nid=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
        #region 删除CeErpNoticeCell对象
        /// <summary>
        /// 删除CeErpNoticeCell对象
        /// </summary>
        public static void Del(object id)
        {
            // Deletes the single row whose own id matches; unparsable input returns without
            // running any SQL.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpNoticeCell where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
