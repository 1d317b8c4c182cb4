/*
 * Maps one row of table CE_ErpMessageTip to an object through Castle ActiveRecord, with query and
 * persistence calls inherited from ComBase. Each property wraps its backing field, so a row holds
 * a message text, the tid it concerns, the user and section it is addressed to, its type and a
 * visited flag.
 */
using NHibernate.Criterion;
using Castle.ActiveRecord;

namespace IxteNix
{
	/// <summary>
	/// ORM映射实体类[CE_ErpMessageTip]的实体类
	/// </summary>
	[ActiveRecord("CE_ErpMessageTip")]
	public class CeErpMessageTip : ComBase<CeErpMessageTip> 
	{
		#region Model
        /// <summary>
        /// tid and content start as empty strings, so a new unsaved tip returns "" rather than null
        /// for them; the int and bool fields start at 0 and false.
        /// </summary>
        private string _tid = "";
        private string _content = "";
        private int _type;
        private int _userId;
        private int _sectionId;
        private bool _isVisit;
      [PrimaryKey(PrimaryKeyType.Native)]
      public int ID { get; set; }

        /// <summary>
        /// tid
        /// </summary>
        [Property]
        public string tid
        {
            set { _tid = value; }
            get { return _tid; }
        }
        /// <summary>
        /// 类型：1 买家 2 供应商
        /// </summary>
        [Property]
        public int type
        {
            set { _type = value; }
            get { return _type; }
        }
        /// <summary>
        /// 用户id
        /// </summary>
        [Property]
        public int userId
        {
            set { _userId = value; }
            get { return _userId; }
        }
        /// <summary>
        /// 部门id
        /// </summary>
        [Property]
        public int sectionId
        {
            set { _sectionId = value; }
            get { return _sectionId; }
        }
        /// <summary>
        /// 是否已查看
        /// </summary>
        [Property]
        public bool isVisit
        {
            set { _isVisit = value; }
            get { return _isVisit; }
        }
        /// <summary>
        /// 内容
        /// </summary>
        [Property]
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
		#endregion
	}
}
