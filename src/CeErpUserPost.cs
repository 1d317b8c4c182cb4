/*
 * Maps table CE_ErpUserPost, which links a user and an org to a post; the post is loaded as a
 * CeErpPost object through the PostID column. Deletes go through raw SQL with parsed numeric keys,
 * and one overload also requires the row to belong to a given user. Reads go through criteria on
 * UserID and ID.
 */
using System;
using System.Text;
using NHibernate.Criterion;
using Castle.ActiveRecord;

namespace IxteNix
{
  /// <summary>
  /// ORM映射实体类[CE_ErpUserPost]的实体类
  /// 
  /// </summary>
	[ActiveRecord("CE_ErpUserPost")]
  public class CeErpUserPost : ComBase<CeErpUserPost>
  {
		#region Model
    private int _userID;
    private int _orgID;
    private IxteNix.CeErpPost _post;
    private int _postID;

    [PrimaryKey(PrimaryKeyType.Native)]
    public int ID { get; set; }

    [Property]
    public int UserID
    {
      set
      {
        _userID = value;
      }
      get
      {
        return _userID;
      }
    }
    [Property]
    public int OrgID
    {
      set
      {
        _orgID = value;
      }
      get
      {
        return _orgID;
      }
    }
    /// <summary>
    /// Many-to-one映射
    /// </summary>
    [BelongsTo(Cascade = CascadeEnum.None, Insert = false, NotFoundBehaviour = NotFoundBehaviour.Ignore, Column = "PostID", Update = false)]
    public IxteNix.CeErpPost Post
    {
      set
      {
        _post = value;
      }
      get
      {
        return _post;
      }
    }
    /// <summary>
    /// PostID and Post share the PostID column; Post has Insert and Update off, so the column is
    /// written only through PostID, and Post stays null when no matching post exists.
    /// </summary>
    [Property]
    public int PostID
    {
      set
      {
        _postID = value;
      }
      get
      {
        return _postID;
      }
    }

		#endregion
    #region 自定义附加方法

    /// <summary>
    /// 删除用户岗位
    /// </summary>
    public static void Del(object id)
    {
      long key;
      if (!long.TryParse(Convert.ToString(id), out key))
        return;
      StringBuilder strSql = new StringBuilder();

      strSql.AppendFormat(
        @"delete from CE_ErpUserPost where id={0}", key);
      ExecuteNonQuery(strSql.ToString());
    }

    /// <summary>
    /// 删除用户岗位
    /// </summary>
    public static void Del(object id, string personId)
    {
      long key, userKey;
      // Both id and personId must parse as longs or nothing runs; with id 7 and personId "3", row
      // 7 is deleted only if its UserID is 3.
      if (!long.TryParse(Convert.ToString(id), out key) || !long.TryParse(personId, out userKey))
        return;
      StringBuilder strSql = new StringBuilder();

      strSql.AppendFormat(
        @"delete from CE_ErpUserPost where id={0} and UserID={1}", key, userKey);
      ExecuteNonQuery(strSql.ToString());
    }

    /// <summary>
    /// 获取用户岗位
    /// </summary>
    public static CeErpUserPost Get(int personId, object id)
    {
      // Convert.ToInt32 turns a null id into 0 and throws on non-numeric text, unlike the Del
      // overloads, which return quietly.
      return FindOneAndCache(
        Expression.And(
          Expression.Eq("UserID", personId),
          Expression.Eq("ID", Convert.ToInt32(id))
          )
        );
    }

    /// <summary>
    /// 获取用户岗位
    /// </summary>
    public static CeErpUserPost GetByUserID(int uid)
    {
      // No ID narrows this match and no order is given, so for a user with several rows, which one
      // comes back is not fixed here.
      return FindFirst(
        Expression.Eq("UserID", uid)
        );
    }

    #endregion
  }
}
