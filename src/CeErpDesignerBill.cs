/*
 * Maps one row of CE_ErpDesignerBill through Castle ActiveRecord and adds static helpers that work
 * on rows by their tid. Del marks rows deleted, and GetByTid loads the first row with a given tid.
 * updateDesignerBill and updateBill both load the bill through GetByTid, fetch a price row with
 * CeErpProductPrice.GetByPType, compute realPrice as designPrice × designNum + modifyPrice ×
 * modifyNum, and write it back with a raw UPDATE. They differ in the price key: a piece count
 * derived from designSize, or a paper type parsed from a text argument.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 设计师账单
    /// </summary>
    [ActiveRecord("CE_ErpDesignerBill")]
    public class CeErpDesignerBill : ComBase<CeErpDesignerBill>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [Property]
        virtual public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        private string _tid = "";

        #region 外键 - 订单号
        /// <summary>
        /// 外键 - 订单号
        /// </summary>
        [Property]
        virtual public string oid
        {
            get { return _oid; }
            set { _oid = value; }
        }
        private string _oid = "";
        #endregion

        /// <summary>
        /// 会员ID
        /// </summary>
        [Property]
        virtual public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private int _uid = 0;
        #region 会员名
        /// <summary>
        /// 会员名
        /// </summary>
        [Property]
        virtual public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _userName = "";
        #endregion

        /// <summary>
        /// 版类别
        /// </summary>
        [Property]
        virtual public int designerType
        {
            get { return _designerType; }
            set { _designerType = value; }
        }
        private int _designerType = 0;

        #region designerTypeText
        /// <summary>
        /// designerTypeText
        /// </summary>
        [Property]
        virtual public string designerTypeText
        {
            get { return _designerTypeText; }
            set { _designerTypeText = value; }
        }
        private string _designerTypeText = "";
        #endregion
        /// <summary>
        /// 设计数量
        /// </summary>
        [Property]
        virtual public int designNum
        {
            get { return _designNum; }
            set { _designNum = value; }
        }
        private int _designNum = 0;
        #region 设计尺寸 - 设计尺寸
        /// <summary>
        /// 设计尺寸 - 设计尺寸
        /// </summary>
        [Property]
        virtual public string designSize
        {
            get { return _designSize; }
            set { _designSize = value; }
        }
        private string _designSize = "";
        #endregion
        /// <summary>
        /// 修改次数
        /// </summary>
        [Property]
        virtual public int modifyNum
        {
            get { return _modifyNum; }
            set { _modifyNum = value; }
        }
        private int _modifyNum = 0;

        #region 修改内容 - 修改内容
        /// <summary>
        /// 修改内容 - 修改内容
        /// </summary>
        [Property]
        virtual public string modifySize
        {
            get { return _modifySize; }
            set { _modifySize = value; }
        }
        private string _modifySize = "";
        #endregion
        /// <summary>
        /// 单价
        /// </summary>
        [Property]
        virtual public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        private double _price = 0D;
        /// <summary>
        /// 价格
        /// </summary>
        [Property]
        virtual public double realPrice
        {
            get { return _realPrice; }
            set { _realPrice = value; }
        }
        private double _realPrice = 0D;
        /// <summary>
        /// 录入时间
        /// </summary>
        [Property]
        virtual public DateTime? create_time { get; set; }
        #region 录入人 - 录入人
        /// <summary>
        /// 录入人 - 录入人
        /// </summary>
        [Property]
        virtual public int create_u_id
        {
            get { return _create_u_id; }
            set { _create_u_id = value; }
        }
        private int _create_u_id = 0;
        #endregion

        #region 录入人 - 录入人
        /// <summary>
        /// 录入人 - 录入人
        /// </summary>
        [Property]
        virtual public string create_u_name
        {
            get { return _create_u_name; }
            set { _create_u_name = value; }
        }
        private string _create_u_name = "";
        #endregion
        /// <summary>
        /// 修改时间
        /// </summary>
        [Property]
        virtual public DateTime? update_time { get; set; }
        #region 修改人 - 修改人
        /// <summary>
        /// 修改人 - 修改人
        /// </summary>
        [Property]
        virtual public int update_u_id
        {
            get { return _update_u_id; }
            set { _update_u_id = value; }
        }
        private int _update_u_id = 0;
        #endregion

        #region 修改人 - 修改人
        /// <summary>
        /// 修改人 - 修改人
        /// </summary>
        [Property]
        virtual public string update_u_name
        {
            get { return _update_u_name; }
            set { _update_u_name = value; }
        }
        private string _update_u_name = "";
        #endregion

        /// <summary>
        /// 审核状态
        /// </summary>
        [Property]
        virtual public int isAudit
        {
            get { return _isAudit; }
            set { _isAudit = value; }
        }
        private int _isAudit = 0;
        /// <summary>
        /// 删除
        /// </summary>
        [Property]
        virtual public int isDel
        {
            get { return _isDel; }
            set { _isDel = value; }
        }
        private int _isDel = 0;

        #region 删除CeErpDesignerBill对象
        /// <summary>
        /// 删除CeErpDesignerBill对象
        /// </summary>
        public static void Del(string tid)
        {
            StringBuilder strSql = new StringBuilder();
            // Rows are only flagged with isDel=1, not removed, and every row with this tid is
            // flagged. Single quotes are doubled so the value stays inside the SQL literal, and a
            // null tid becomes "", which matches rows with an empty tid.
            strSql.Append("update CE_ErpDesignerBill set isDel=1 where tid='" + (tid ?? "").Replace("'", "''") + "'");
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion

        /// <summary>
        /// Returns the first row whose tid equals eid, or null when none matches. There is no isDel
        /// filter, so a row flagged by Del can still be returned.
        /// </summary>
        public static CeErpDesignerBill GetByTid(string eid)
        {
            return FindFirst(Expression.Sql(string.Format("tid='{0}'", (eid ?? "").Replace("'", "''"))));
        }

        #region 按设计师账单产品价格表更新设计费用
        /// <summary>
        /// 按设计师账单产品价格表更新设计费用
        /// </summary>
        public static void updateDesignerBill(string tid, int pid)
        {
            // tid must not be null, because Length is read before any other check. An empty tid
            // returns without touching the database.
            if (tid.Length <= 0)
            {
                return;
            }

            double realPrice = 0;
            double ar = 0;
            double br = 0;
            // In this method each modification is priced at a fixed 1, not at the price row's
            // modifyPrice.
            double modifyPrice = 1;

            var DesignerBill = GetByTid(tid);
            if (DesignerBill == null)
            {
                return; ;
            }
            // Only a bill whose realPrice is still 0 gets priced, so a price already written is
            // never recomputed here.
            if (DesignerBill.realPrice != 0)
            {
                return;
            }

            // Counts 90-by-54 pieces needed to cover the size in both orientations and keeps the
            // smaller count. For "180x108": b=2, c=2, d=4, e=2, so br=min(4, 8)=4. Without an "x",
            // br stays 0. The parts are parsed with the current culture, and non-numeric parts
            // throw.
            if (DesignerBill.designSize.IndexOf("x") >= 0)
            {
                ar = Convert.ToDouble(DesignerBill.designSize.Split('x')[0]);
                double a = Convert.ToDouble(DesignerBill.designSize.Split('x')[1]);
                double b = Math.Ceiling(ar / 90);
                double c = Math.Ceiling(a / 54);
                double d = Math.Ceiling(ar / 54);
                double e = Math.Ceiling(a / 90);
                br = Math.Min(b * c, d * e);
            }
            // The piece count is the lookup key. When no price row matches, the bill is left
            // unchanged.
            var ProductPrice = CeErpProductPrice.GetByPType(pid, br);
            if (ProductPrice == null) { return; }
            // With designPrice 20, designNum 3 and modifyNum 2 this gives 20×3 + 1×2 = 62.
            realPrice = ProductPrice.designPrice * DesignerBill.designNum + modifyPrice * DesignerBill.modifyNum;
            StringBuilder strSqlPrice = new StringBuilder();
            // InvariantCulture keeps "." as the decimal mark in the SQL text whatever the server
            // culture. The UPDATE sets every row with this tid, not only the one loaded.
            strSqlPrice.Append("update CE_ErpDesignerBill set realPrice = " + realPrice.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where tid = '" + tid.Replace("'", "''") + "'");
            ExecuteNonQuery(strSqlPrice.ToString());
        }
        #endregion

        #region 按设计师账单产品价格表-每片价格 更新设计费用
        /// <summary>
        /// 按设计师账单产品价格表-每片价格 更新设计费用
        /// </summary>
        public static void updateBill(string tid, int pid, string bz)
        {
            // tid and bz must both be non-null, since Length and Split are called on them. An
            // empty tid returns at once.
            if (tid.Length <= 0)
            {
                return;
            }

            // bz is split on '-'. The segment two places after the one containing "mm" (at a
            // position after index 0) sets the paper type. Example: "A-90x54mm-B-白卡纸" gives 白卡纸,
            // and any other text, or none, gives 牛皮纸.
            string[] bset = bz.Split('-');
            string paperType = "";
            // Every segment that qualifies overwrites paperType, so the last qualifying segment
            // decides the result. When no segment qualifies, paperType stays "" and is passed on
            // as the key.
            for (int i = 0; i < bset.Length; i++)
            {
                if (bset[i].IndexOf("mm") > 0)
                {
                    if (i + 2 < bset.Length && bset[i + 2].IndexOf("白卡纸") >= 0)
                    {
                        paperType = "白卡纸"; ;
                    }
                    else
                    {
                        paperType = "牛皮纸";
                    }

                }

            }

            double realPrice = 0;
            double designPrice = 0;
            double modifyPrice = 0;


            var DesignerBill = GetByTid(tid);
            if (DesignerBill == null) { return; }

            // The paper type string is the lookup key here. Unlike updateDesignerBill, this method
            // does not skip bills that already have a nonzero realPrice, so it overwrites them.
            var ProductPrice = CeErpProductPrice.GetByPType(pid, paperType);
            if (ProductPrice == null)
            {
                return;
            }
            designPrice = ProductPrice.designPrice;
            modifyPrice = ProductPrice.modifyPrice;
            // Both unit prices come from the price row. For designPrice 15, modifyPrice 5,
            // designNum 2 and modifyNum 1 this gives 35.
            realPrice = designPrice * DesignerBill.designNum + modifyPrice * DesignerBill.modifyNum;
            StringBuilder strSqlPrice = new StringBuilder();
            // The same invariant-culture formatting and all-rows-with-this-tid UPDATE as in
            // updateDesignerBill.
            strSqlPrice.Append("update CE_ErpDesignerBill set realPrice = " + realPrice.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where tid = '" + tid.Replace("'", "''") + "'");
            ExecuteNonQuery(strSqlPrice.ToString());
        }
        #endregion
    }
}
