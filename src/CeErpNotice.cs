/*
 * Maps one announcement row of CE_ErpNotice through Castle ActiveRecord. A row holds title,
 * content, the audience in Receiver and the recipients' names in ReceiverStr, plus creation and
 * publish times. It also holds a read count, the sender id and a NoticeType. Per-user read state
 * lives in CE_ErpNoticeCell, whose nid points at this row's ID. Del removes only the notice row
 * itself.
 */
using Castle.ActiveRecord;
using System;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 公告表
    /// </summary>
    [ActiveRecord("CE_ErpNotice")]
    public class CeErpNotice : ComBase<CeErpNotice>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        #region 公告标题 - 公告标题
        /// <summary>
        /// 公告标题 - 公告标题
        /// </summary>
        [Property]
        virtual public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _title = "";
        #endregion

        #region 公告内容 - 公告内容
        /// <summary>
        /// 公告内容 - 公告内容
        /// </summary>
        [Property]
        virtual public string Con
        {
            get { return _con; }
            set { _con = value; }
        }
        private string _con = "";
        #endregion
        #region 公告发布范围 - 公告发布范围
        /// <summary>
        /// 公告发布范围 - 公告发布范围
        /// </summary>
        [Property]
        virtual public string Receiver
        {
            get { return _receiver; }
            set { _receiver = value; }
        }
        /// <summary>
        /// Stored as one string; nothing here splits or checks it.
        /// </summary>
        private string _receiver = "";
        #endregion
        #region 创建时间 - 创建时间
        /// <summary>
        /// 创建时间 - 创建时间
        /// </summary>
        [Property]
        virtual public DateTime? CreatedTime { get; set; }
        #endregion
        #region 发布时间 - 发布时间
        /// <summary>
        /// 发布时间 - 发布时间
        /// </summary>
        [Property]
        virtual public DateTime? NoticeTime { get; set; }
        #endregion
        #region 已读数 - 已读数
        /// <summary>
        /// 已读数 - 已读数
        /// </summary>
        [Property]
        virtual public int ReadedCount
        {
            get { return _readedCount; }
            set { _readedCount = value; }
        }
        /// <summary>
        /// A stored counter; nothing in this class recomputes it from the CE_ErpNoticeCell rows.
        /// </summary>
        private int _readedCount = 0;
        #endregion
        #region 发布者ID - 发布者ID
        /// <summary>
        /// 发布者ID - 发布者ID
        /// </summary>
        [Property]
        virtual public int senderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }
        private int _senderId = 0;
        #endregion
        #region 接收人姓名 - 接收人姓名
        /// <summary>
        /// 接收人姓名 - 接收人姓名
        /// </summary>
        [Property]
        virtual public string ReceiverStr
        {
            get { return _receiverStr; }
            set { _receiverStr = value; }
        }
        private string _receiverStr = "";
        #endregion

        #region NoticeType
        /// <summary>
        /// NoticeType
        /// </summary>
        [Property]
        virtual public string NoticeType
        {
            get { return _noticeType; }
            set { _noticeType = value; }
        }
        private string _noticeType = "";
        #endregion

        #region 删除CeErpNotice对象
        /// <summary>
        /// 删除CeErpNotice对象
        /// </summary>
        public static void Del(object id)
        {
            // A null or non-numeric id returns without running any SQL. The matching
            // CE_ErpNoticeCell rows are not touched here; CeErpNoticeCell.DelByNid removes those
            // by nid.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpNotice where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
