/*
 * Maps one CE_ErpUserInfo row to an ActiveRecord entity. The row holds personal and contact
 * details, per-platform shop names, duty flags and order counters. Static SQL batches keep this
 * table in step with ce_erpuser, ce_erpperson and ce_erppersonpost. The batches treat
 * ce_erpuserinfo.id, ce_erpperson.id and the PersonID columns as one value, so a single id ties
 * the four tables together. Del marks rows instead of deleting them, while RealDel deletes across
 * all four tables. OpenAccount and FreezeAccount switch isopen here together with state on
 * ce_erpuser.
 */
using Castle.ActiveRecord;
using System;
using System.Linq;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// CeErpUser 的摘要说明
    /// </summary>
    [ActiveRecord("CE_ErpUserInfo")]
    public class CeErpUserInfo : ComBase<CeErpUserInfo>
    {

        #region 构造函数
        public CeErpUserInfo()
        {

        }
        #region 字段属性
        /// <summary>
        /// String fields start empty, ints and doubles at 0 and isDel at false, so a newly
        /// constructed person has no null text columns.
        /// </summary>
        private string _nickName="";
        private string _picture="";
        private string _sex="";
        private string _mobile="";
        private string _mobile2="";
        private string _phone="";
        private string _email="";
        private string _carNumber="";
        private string _identityCard="";
        private string _party="";
        private string _address="";
        private bool _isDel;
        private int _state;
        private string _tb="";
        private string _pdd="";
        private string _jd="";
        private string _ali="";
        private string _ding="";
        /// <summary>
        /// OnDuty, BeOnDuty and the order counters are ints with no range enforced here.
        /// DayOrderPer is a separate double, and nothing in this class derives one value from
        /// another.
        /// </summary>
        private int _onDuty;
        private int _dayOrderReceive;
        private double _dayOrderPer;
        private int _beOnDuty;
        private int _noFinish;
        private int _total;
        private int _finalization;
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        [Property]
        public string NickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        [Property]
        public string Picture
        {
            get { return _picture; }
            set { _picture = value; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        [Property]
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        /// <summary>
        /// 手机
        /// </summary>
        [Property]
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
        /// <summary>
        /// 手机
        /// </summary>
        [Property]
        public string Mobile2
        {
            get { return _mobile2; }
            set { _mobile2 = value; }
        }
        /// <summary>
        /// 座机
        /// </summary>
        [Property]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        /// <summary>
        /// 电子邮箱
        /// </summary>
        [Property]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        /// <summary>
        /// 车牌号
        /// </summary>
        [Property]
        public string CarNumber
        {
            get { return _carNumber; }
            set { _carNumber = value; }
        }
        /// <summary>
        /// 身份证号
        /// </summary>
        [Property]
        public string IdentityCard
        {
            get { return _identityCard; }
            set { _identityCard = value; }
        }
        /// <summary>
        /// 会员属性
        /// </summary>
        [Property]
        public string Party
        {
            get { return _party; }
            set { _party = value; }
        }
        /// <summary>
        /// 地址
        /// </summary>
        [Property]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        /// <summary>
        /// 出生年月
        /// </summary>
        [Property]
        public DateTime? BirthDay { get; set; }
        /// <summary>
        /// 入职时间
        /// </summary>
        [Property]
        public DateTime? EnterTime { get; set; }
        /// <summary>
        /// 离职时间
        /// </summary>
        [Property]
        public DateTime? LeaveTime { get; set; }

        /// <summary>
        /// 删除
        /// </summary>
        [Property]
        public bool isDel
        {
            get { return _isDel; }
            set { _isDel = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        [Property]
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// 淘宝店名
        /// </summary>
        [Property]
        public string Tb
        {
            get { return _tb; }
            set { _tb = value; }
        }
        /// <summary>
        /// 拼多多店名
        /// </summary>
        [Property]
        public string Pdd
        {
            get { return _pdd; }
            set { _pdd = value; }
        }
        /// <summary>
        /// 京东店名
        /// </summary>
        [Property]
        public string Jd
        {
            get { return _jd; }
            set { _jd = value; }
        }
        /// <summary>
        /// 阿里巴巴旺铺名
        /// </summary>
        [Property]
        public string Ali
        {
            get { return _ali; }
            set { _ali = value; }
        }
        [Property]
        public string Ding
        {
            get { return _ding; }
            set { _ding = value; }
        }
        [Property]
        public int OnDuty
        {
            get { return _onDuty; }
            set { _onDuty = value; }
        }
        /// <summary>
        /// 每天订单接收数
        /// </summary>
        [Property]
        public int DayOrderReceive
        {
            get { return _dayOrderReceive; }
            set { _dayOrderReceive = value; }
        }
        [Property]
        public double DayOrderPer
        {
            get { return _dayOrderPer;}
            set { _dayOrderPer = value; }
        }
        [Property]
        public int BeOnDuty
        {
            get { return _beOnDuty; }
            set { _beOnDuty = value; }
        }
        /// <summary>
        /// 未完成
        /// </summary>
        [Property]
        public int NoFinish
        {
            get { return _noFinish;}
            set { _noFinish = value; }
        }
        /// <summary>
        /// 已接待
        /// </summary>
        [Property]
        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }
        /// <summary>
        /// 已完成
        /// </summary>
        [Property]
        public int Finalization
        {
            get { return _finalization; }
            set { _finalization = value; }
        }


        #endregion

        #region 函数块

        /// <summary>
        /// Soft delete that returns ExecuteNonQuery's result for a two-statement batch. The batch
        /// sets state=1 on this person's ce_erpuser rows and isdel=1 on the info row. Both
        /// statements require id and code to match, so a wrong code changes nothing.
        /// </summary>
        public static int Del(object id, string code)
        {
            string sId = Convert.ToString(id).Replace("'", "''");
            // A null code becomes an empty string before quotes are doubled, so Replace is never
            // called on null.
            string sCode = (code ?? "").Replace("'", "''");
            StringBuilder strSql = new StringBuilder();
            // The ce_erpuser update finds its rows through a subquery on ce_erpuserinfo. It only
            // touches users whose personid belongs to an info row with both this id and this code.
            strSql.AppendFormat("update ce_erpuser set state=1 where personid in(select id from ce_erpuserinfo where id='{0}' and code='{1}') ;", sId, sCode);
            strSql.AppendFormat("update ce_erpuserinfo set isdel=1 where id='{0}' and code='{1}' ;", sId, sCode);
            return ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Hard delete across four tables for one id, returning ExecuteNonQuery's result for the
        /// whole batch. Unlike Del, it does not check a code.
        /// </summary>
        public static int RealDel(object id)
        {
            string sId = Convert.ToString(id).Replace("'", "''");
            StringBuilder strSql = new StringBuilder();
            // Rows keyed by this person in ce_erppersonpost and ce_erpuser are removed first. The
            // ce_erpperson and ce_erpuserinfo rows whose id is the same value are removed after
            // them.
            strSql.AppendFormat("delete from ce_erppersonpost where PersonID='{0}' ;", sId);
            strSql.AppendFormat("delete from ce_erpuser where personid='{0}' ;", sId);
            strSql.AppendFormat("delete from ce_erpperson where id='{0}' ;", sId);
            strSql.AppendFormat("delete from ce_erpuserinfo where id='{0}' ;", sId);
            return ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Sets isopen=1 on the info row, then either creates the ce_erpuser row or sets its state
        /// back to 0. All of it is sent as one batch to TransExecuteNonQuery, and nothing is
        /// returned.
        /// </summary>
        public static void OpenAccount(object pId,string pwd)
        {
            string sId = Convert.ToString(pId).Replace("'", "''");
            string sPwd = (pwd ?? "").Replace("'", "''");
            StringBuilder strSql = new StringBuilder();
            //更新ce_erpuserinfo表
            strSql.AppendFormat("update ce_erpuserinfo set isopen=1 where id='{0}' ;", sId);
            //添加或更新ce_erpuser表
            strSql.AppendFormat("if (select count(0) from ce_erpuser where PersonID='{0}')<1 ", sId);
            // AppendFormat with no placeholders just appends the text, so these lines add the
            // T-SQL begin, end and else keywords around the two branches.
            strSql.AppendFormat(" begin ", new object[0]);
            // Runs only when no ce_erpuser row exists for this PersonID. The account comes from
            // ce_erpperson.Code, the password is pwd with quotes doubled, and createtime is the
            // server's getdate(). If ce_erpperson has no row with this ID, the select yields
            // nothing and no row is inserted.
            strSql.AppendFormat("insert into ce_erpuser(personid,account,password,createtime) select ID,Code,'{1}',getdate() from ce_erpperson where ID='{0}' ;", sId,sPwd);
            strSql.AppendFormat(" end ", new object[0]);
            strSql.AppendFormat(" else ", new object[0]);
            strSql.AppendFormat(" begin ", new object[0]);
            // When a ce_erpuser row already exists, only its state is reset to 0. pwd is not
            // written, so the earlier password is kept.
            strSql.AppendFormat("update ce_erpuser set state=0 where personID='{0}' ;", sId);
            strSql.AppendFormat(" end ", new object[0]);
            TransExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Reverses OpenAccount for one person: isopen goes to 0 on the info row, and every
        /// ce_erpuser row with this personid gets state=1, the same value Del writes.
        /// </summary>
        public static void FreezeAccount(object pId)
        {
            string sId = Convert.ToString(pId).Replace("'", "''");
            StringBuilder strSql = new StringBuilder();
            //更新ce_erpuserinfo表
            strSql.AppendFormat("update ce_erpuserinfo set isopen=0 where id='{0}' ;", sId);
            //更新ce_erpuser表
            strSql.AppendFormat("update ce_erpuser set state=1 where personid='{0}' ;", sId);
            // This batch goes straight to DbConn.ExecuteNonQuery rather than the
            // TransExecuteNonQuery that OpenAccount uses, and its result is discarded.
            DbConn.ExecuteNonQuery(strSql.ToString());
        }


        #endregion 函数块
        #endregion
    }
}
