/*
 * Stores and reads operation-log rows in the SQLite PosLog table via DbHelperSQLite. Add leaves id
 * out of the insert so the table supplies it. Update locates a row by that id and rewrites every
 * other column. GetList selects all nine columns, which DataRowToModel needs because it reads each
 * one by name.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:操作日志
  /// </summary>
  public class PosLog
  {
    public PosLog()
    {}
    #region  基本方法
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.PosLog model)
    {
      // Eight columns are inserted and id is omitted, so the table itself must produce it.
      // create_time is sent as whatever the model holds; no default is filled in here.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into PosLog(");
      strSql.Append("seller_id,shop_id,machine_code,user_id,action_content,type,off,create_time)");
      strSql.Append(" values (");
      strSql.Append("@seller_id,@shop_id,@machine_code,@user_id,@action_content,@type,@off,@create_time)");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@seller_id", DbType.Int32,4),
					new SQLiteParameter("@shop_id", DbType.Int32,4),
					new SQLiteParameter("@machine_code", DbType.String,128),
					new SQLiteParameter("@user_id", DbType.Int32,4),
					new SQLiteParameter("@action_content", DbType.String,1024),
					new SQLiteParameter("@type", DbType.Int32,4),
					new SQLiteParameter("@off", DbType.Int32,4),
					new SQLiteParameter("@create_time", DbType.DateTime)};
      parameters[0].Value = model.seller_id;
      parameters[1].Value = model.shop_id;
      parameters[2].Value = model.machine_code;
      parameters[3].Value = model.user_id;
      parameters[4].Value = model.action_content;
      parameters[5].Value = model.type;
      parameters[6].Value = model.off;
      parameters[7].Value = model.create_time;

      // True when the helper reports at least one affected row.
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
    public bool Update(VelnoFen.Model.PosLog model)
    {
      // Every column except id is overwritten from the model, so unset model fields are written as
      // they stand. To change only some fields, first read the row with GetList and
      // DataRowToModel, then edit that model.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("update PosLog set ");
      strSql.Append("seller_id=@seller_id,");
      strSql.Append("shop_id=@shop_id,");
      strSql.Append("machine_code=@machine_code,");
      strSql.Append("user_id=@user_id,");
      strSql.Append("action_content=@action_content,");
      strSql.Append("type=@type,");
      strSql.Append("off=@off,");
      strSql.Append("create_time=@create_time");
      strSql.Append(" where id=@id ");
      // @id comes last to match the where clause. Parameters are bound by name, but the
      // index-based assignments below rely on this array order, e.g. index 8 must stay @id.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@seller_id", DbType.Int32,4),
					new SQLiteParameter("@shop_id", DbType.Int32,4),
					new SQLiteParameter("@machine_code", DbType.String,128),
					new SQLiteParameter("@user_id", DbType.Int32,4),
					new SQLiteParameter("@action_content", DbType.String,1024),
					new SQLiteParameter("@type", DbType.Int32,4),
					new SQLiteParameter("@off", DbType.Int32,4),
					new SQLiteParameter("@create_time", DbType.DateTime),
					new SQLiteParameter("@id", DbType.Int32,4)};
      parameters[0].Value = model.seller_id;
      parameters[1].Value = model.shop_id;
      parameters[2].Value = model.machine_code;
      parameters[3].Value = model.user_id;
      parameters[4].Value = model.action_content;
      parameters[5].Value = model.type;
      parameters[6].Value = model.off;
      parameters[7].Value = model.create_time;
      parameters[8].Value = model.id;

      // Returns false when no row has the given id, so a missing log entry is reported rather than
      // created.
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
    public VelnoFen.Model.PosLog DataRowToModel(DataRow row)
    {
      // A null row gives a default model. Numeric columns holding a database null (DBNull, whose
      // ToString is empty) keep their defaults, and text columns become empty strings. Every
      // column is read by name, so a row lacking one makes the indexer throw.
      VelnoFen.Model.PosLog model=new VelnoFen.Model.PosLog();
      if (row != null)
      {
        if(row["id"]!=null && row["id"].ToString()!="")
        {
          model.id=int.Parse(row["id"].ToString());
        }
        if(row["seller_id"]!=null && row["seller_id"].ToString()!="")
        {
          model.seller_id=int.Parse(row["seller_id"].ToString());
        }
        if(row["shop_id"]!=null && row["shop_id"].ToString()!="")
        {
          model.shop_id=int.Parse(row["shop_id"].ToString());
        }
        if(row["machine_code"]!=null)
        {
          model.machine_code=row["machine_code"].ToString();
        }
        if(row["user_id"]!=null && row["user_id"].ToString()!="")
        {
          model.user_id=int.Parse(row["user_id"].ToString());
        }
        if(row["action_content"]!=null)
        {
          model.action_content=row["action_content"].ToString();
        }
        if(row["type"]!=null && row["type"].ToString()!="")
        {
          model.type=int.Parse(row["type"].ToString());
        }
        if(row["off"]!=null && row["off"].ToString()!="")
        {
          model.off=int.Parse(row["off"].ToString());
        }
        // create_time goes through ToString and DateTime.Parse, both under the current culture. A
        // value that culture cannot parse throws FormatException.
        if(row["create_time"]!=null && row["create_time"].ToString()!="")
        {
          model.create_time=DateTime.Parse(row["create_time"].ToString());
        }
      }
      return model;
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public DataSet GetList(string strWhere)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select id,seller_id,shop_id,machine_code,user_id,action_content,type,off,create_time ");
      strSql.Append(" FROM PosLog ");
      // A null strWhere throws on Trim, and a blank one lists every row. Otherwise the text is
      // added after where as written, e.g. "type=1" selects only rows whose type is 1.
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      return DbHelperSQLite.Query(strSql.ToString());
    }
    #endregion  基本方法
  }
}
