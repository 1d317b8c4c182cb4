/*
 * Maps Ce_ErpDesignInfo rows, each tying a design to a shop and a target through integer ids, with
 * a type and an orders value. Its one lookup finds the row of type 1 that matches all three ids.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpDesignInfo
	/// <summary>
	/// Ce_ErpDesignInfo  
	/// </summary>
    [ActiveRecord("Ce_ErpDesignInfo")]
    public class CeErpDesignInfo:ComBase<CeErpDesignInfo>
    {
        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        
        private int _type;
		/// <summary>
		/// type 
		/// </summary>
		[Property]
        public int type
		{
			get { return _type; }
			set { _type=value; }
		}
		
        private int _tarId;
		/// <summary>
		/// tarId 
		/// </summary>
		[Property]
        public int tarId
		{
			get { return _tarId; }
			set { _tarId=value; }
		}
		
        private int _shopId;
		/// <summary>
		/// shopId 
		/// </summary>
		[Property]
        public int shopId
		{
			get { return _shopId; }
			set { _shopId=value; }
		}
		
        private int _designId;
		/// <summary>
		/// designId 
		/// </summary>
		[Property]
        public int designId
		{
			get { return _designId; }
			set { _designId=value; }
		}
		
        private int _orders;
		/// <summary>
		/// orders 
		/// </summary>
		[Property]
        public int orders
		{
			get { return _orders; }
			set { _orders=value; }
		}
		
		#endregion
        #region 查询
        public static CeErpDesignInfo GetByShopDesign(int tarId,int shopId, int designId)
        {

            // The condition is raw SQL with the integers formatted in, so only type 1 rows can
            // match and FindFirst yields the first. For example, tarId 5, shopId 2 and designId 9
            // give (type = 1 and tarId = 5 and shopId=2 and designId=9).
            return FindFirst(Expression.Sql(string.Format("(type = 1 and tarId = {0} and shopId={1} and designId={2})", tarId,shopId,designId)));
        }
      #endregion
    }
    #endregion
}
