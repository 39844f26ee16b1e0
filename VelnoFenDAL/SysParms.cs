/*
 * Stores system parameters as key/value rows in the SQLite SysParms table, addressed by KeyId.
 * Update and GetModel both match on KeyId, and GetModel maps its result through DataRowToModel.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:系统参数
  /// </summary>
  public class SysParms
  {
    public SysParms()
    {}
    #region  基本方法
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.SysParms model)
    {
      // Add does not look for an existing KeyId. For insert-or-update, a caller can call Update
      // first and call Add only when Update returns false.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into SysParms(");
      strSql.Append("KeyId,KeyValue,Type)");
      strSql.Append(" values (");
      strSql.Append("@KeyId,@KeyValue,@Type)");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@KeyId", DbType.String,64),
					new SQLiteParameter("@KeyValue", DbType.String,1024),
					new SQLiteParameter("@Type", DbType.String,32)};
      parameters[0].Value = model.KeyId;
      parameters[1].Value = model.KeyValue;
      parameters[2].Value = model.Type;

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
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.SysParms model)
    {
      // KeyId is only used to find the row and is never changed. A false result means no row has
      // that key.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("update SysParms set ");
      strSql.Append("KeyValue=@KeyValue,");
      strSql.Append("Type=@Type");
      strSql.Append(" where KeyId=@KeyId ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@KeyValue", DbType.String,1024),
					new SQLiteParameter("@Type", DbType.String,32),
					new SQLiteParameter("@KeyId", DbType.String,64)};
      parameters[0].Value = model.KeyValue;
      parameters[1].Value = model.Type;
      parameters[2].Value = model.KeyId;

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
    public VelnoFen.Model.SysParms GetModel(string KeyId)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select KeyId,KeyValue,Type from SysParms ");
      strSql.Append(" where KeyId=@KeyId ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@KeyId", DbType.String,64)			};
      parameters[0].Value = KeyId;

      // Only the first matching row is mapped. Null is returned when the key is absent, so callers
      // must check before reading KeyValue.
      DataSet ds=DbHelperSQLite.Query(strSql.ToString(),parameters);
      if(ds.Tables[0].Rows.Count>0)
      {
        return DataRowToModel(ds.Tables[0].Rows[0]);
      }
      else
      {
        return null;
      }
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.SysParms DataRowToModel(DataRow row)
    {
      // A null row gives an empty model. A database null in any column becomes an empty string,
      // since DBNull's ToString is empty.
      VelnoFen.Model.SysParms model=new VelnoFen.Model.SysParms();
      if (row != null)
      {
        if(row["KeyId"]!=null)
        {
          model.KeyId=row["KeyId"].ToString();
        }
        if(row["KeyValue"]!=null)
        {
          model.KeyValue=row["KeyValue"].ToString();
        }
        if(row["Type"]!=null)
        {
          model.Type=row["Type"].ToString();
        }
      }
      return model;
    }
    #endregion  基本方法
  }
}
