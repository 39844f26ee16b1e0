/*
 * Stores and reads product category rows in the SQLite Categories table through DbHelperSQLite.
 * Inserts happen in batches: AddSqlSortedList turns a model into SQL text plus parameters and adds
 * that pair to a caller's SortedList, and AddSqlTran then hands the filled list to
 * DbHelperSQLite.ExecuteSqlTran. The list must therefore be filled before AddSqlTran is called.
 * Exists, Delete and DeleteAll act on the table directly, GetList returns rows as a DataSet, and
 * DataRowToModel maps one such row to a model.
 */
using System;
using System.Collections;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:商品分类
  /// </summary>
  public class Categories
  {
    /// <summary>
    /// Holds no fields; every method works only through the static DbHelperSQLite.
    /// </summary>
    public Categories()
    {}
    #region  基本方法
    /// <summary>
    /// 是否存在该记录
    /// </summary>
    public bool Exists(long Id)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select count(1) from Categories");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8)};
      parameters[0].Value = Id;

      // Convert.ToInt32 turns a null object into 0, so a missing result reads as false; any count
      // above 0 reads as true.
      return Convert.ToInt32(DbHelperSQLite.GetSingle(strSql.ToString(),parameters)) > 0;
    }
    /// <summary>
    /// 增加一条数据(加入批量事务列表)
    /// </summary>
    public SortedList AddSqlSortedList(SortedList sortedlist, VelnoFen.Model.Categories model)
    {
      // Id is written from the model, unlike BillInfo.Add, so the caller supplies category ids and
      // the database does not assign them.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into Categories(");
      strSql.Append("Id,TenantId,Code,Name,ParentId,BackColor,Sort)");
      strSql.Append(" values (");
      strSql.Append("@Id,@TenantId,@Code,@Name,@ParentId,@BackColor,@Sort)");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8),
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@Code", DbType.String,32),
					new SQLiteParameter("@Name", DbType.String,128),
					new SQLiteParameter("@ParentId", DbType.Int64,8),
					new SQLiteParameter("@BackColor", DbType.String,16),
					new SQLiteParameter("@Sort", DbType.Int32,4)};
      parameters[0].Value = model.Id;
      parameters[1].Value = model.TenantId;
      parameters[2].Value = model.Code;
      parameters[3].Value = model.Name;
      parameters[4].Value = model.ParentId;
      parameters[5].Value = model.BackColor;
      parameters[6].Value = model.Sort;

      // The SQL text is the key and the parameter array the value; nothing runs until the list
      // reaches AddSqlTran.
      sortedlist.Add(strSql.ToString(), parameters);

      // Returns the same list instance it was given, so the caller may use either reference.
      return sortedlist;
    }
    /// <summary>
    /// 交易执行批量添加
    /// </summary>
    public void AddSqlTran(SortedList sortedlist)
    {
      // Runs every collected statement through ExecuteSqlTran; nothing here clears the list after
      // the run.
      DbHelperSQLite.ExecuteSqlTran(sortedlist);
    }
    /// <summary>
    /// 删除一条数据
    /// </summary>
    public bool Delete(long Id)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Categories ");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8)};
      parameters[0].Value = Id;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // false when no row has this Id; rows is the number of categories removed.
      if (rows > 0)
      {
        return true;
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// 删除全部数据
    /// </summary>
    public bool DeleteAll()
    {
      // Removes every category. On a table that is already empty, rows is 0 and the method returns
      // false, so false does not mean the delete failed.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Categories ");
      SQLiteParameter[] parameters = {};

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      if (rows > 0)
      {
        return true;
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.Categories DataRowToModel(DataRow row)
    {
      // Same rules as BillInfo's mapping: DBNull prints as empty text, numeric columns are parsed
      // only when non-empty, and NULL text columns become empty strings. The row must contain all
      // seven columns, or the indexer throws.
      VelnoFen.Model.Categories model=new VelnoFen.Model.Categories();
      if (row != null)
      {
        if(row["Id"]!=null && row["Id"].ToString()!="")
        {
          model.Id=long.Parse(row["Id"].ToString());
        }
        if(row["TenantId"]!=null && row["TenantId"].ToString()!="")
        {
          model.TenantId=long.Parse(row["TenantId"].ToString());
        }
        if(row["Code"]!=null)
        {
          model.Code=row["Code"].ToString();
        }
        if(row["Name"]!=null)
        {
          model.Name=row["Name"].ToString();
        }
        if(row["ParentId"]!=null && row["ParentId"].ToString()!="")
        {
          model.ParentId=long.Parse(row["ParentId"].ToString());
        }
        if(row["BackColor"]!=null)
        {
          model.BackColor=row["BackColor"].ToString();
        }
        if(row["Sort"]!=null && row["Sort"].ToString()!="")
        {
          model.Sort=int.Parse(row["Sort"].ToString());
        }
      }
      return model;
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public DataSet GetList(string strWhere)
    {
      // strWhere must not be null. Blank text returns every category; other text is appended after
      // where as a SQL condition with its values written in, since the query carries no
      // parameters.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,Code,Name,ParentId,BackColor,Sort ");
      strSql.Append(" FROM Categories ");
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      return DbHelperSQLite.Query(strSql.ToString());
    }
    #endregion  基本方法
  }
}
