/*
 * Maps table CE_Withdraw, a withdrawal record keyed by a string tid, with user, provider id,
 * status, and creation and acknowledging times. Rows are read by tid alone or by tid and status
 * together, and Del removes one through raw SQL.
 */
using System;
using System.Text;
using System.Collections.Generic;
using NHibernate.Criterion;
using Castle.ActiveRecord;

namespace IxteNix
{
	/// <summary>
	/// ORM映射实体类[CE_Withdraw]的实体类
	/// 
	/// </summary>
	[ActiveRecord("CE_Withdraw")]
	public class CeWithdraw : ComBase<CeWithdraw> 
	{
		#region Model
		private int _userid;
		private string _providerid = "";
		private int _status;

		/// <summary>
		/// The key is Assigned, so the code must set tid before a row is saved; the database does
		/// not generate it.
		/// </summary>
		[PrimaryKey(PrimaryKeyType.Assigned)]
		public string tid { get; set; }

		[Property]
		public int userid
		{
			set { _userid = value; }
			get { return _userid; }
		}
		[Property]
		public string providerid
		{
			set { _providerid = value; }
			get { return _providerid; }
		}
		[Property]
		public DateTime? creationtime { get; set; }
		[Property]
		public DateTime? acknowledgingtime { get; set; }
		[Property]
		public int status
		{
			set { _status = value; }
			get { return _status; }
		}
		#endregion
		#region 自定义附加方法

		/// <summary>
		/// 删除
		/// </summary>
		public static void Del(object id)
		{
			// Del returns without deleting unless id parses as a long, so a tid with non-numeric
			// text is never deleted through it.
			long key;
			if (!long.TryParse(Convert.ToString(id), out key))
				return;
			StringBuilder strSql = new StringBuilder();

			strSql.AppendFormat(
				@"delete from CE_Withdraw where tid='{0}'", id);
			ExecuteNonQuery(strSql.ToString());
		}

		public static CeWithdraw GetByTid(string tid)
		{
			return FindFirst(
				Expression.Eq("tid", tid)
				);
		}

        public static CeWithdraw GetByTidAndStatus(string tid,int status)
        {
            // Both tid and status must match; status goes in as the int its property maps.
            Dictionary<string, object> dir = new Dictionary<string, object>();
            dir.Add("tid", tid);
            dir.Add("status", status);
            return FindOneAndCache(
                Expression.AllEq(dir)
                );
        }


		#endregion

	}
}
