/*
 * Reads and writes payment-method rows in the SQLite Payments table through the shared
 * DbHelperSQLite helper. AddFiled has to run against an older table before Add is used, because
 * Add always names the PayImg column. GetList returns a DataSet with all ten columns.
 * DataRowToModel turns one of its rows into a model object, reading each column by name, so the
 * two are meant to be used together.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:付款方式
  /// </summary>
  public class Payments
  {
    public Payments()
    {}
    #region  基本方法
    /// <summary>
    /// 升级表结构: adds PayImg where missing
    /// </summary>
    public void AddFiled()
    {
      SchemaHelper.AddColumn("Payments", "PayImg", "varchar(256)");
    }
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.Payments model)
    {
      // The Id is taken from the model rather than produced by the database, so the caller decides
      // its value.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into Payments(");
      strSql.Append("Id,TenantId,Code,Name,CurrencyId,CurrencyCode,CurrencyName,CurrencyRate,PaymentType,PayImg)");
      strSql.Append(" values (");
      strSql.Append("@Id,@TenantId,@Code,@Name,@CurrencyId,@CurrencyCode,@CurrencyName,@CurrencyRate,@PaymentType,@PayImg)");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8),
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@Code", DbType.String,32),
					new SQLiteParameter("@Name", DbType.String,64),
					new SQLiteParameter("@CurrencyId", DbType.Int64,8),
					new SQLiteParameter("@CurrencyCode", DbType.String,32),
					new SQLiteParameter("@CurrencyName", DbType.String,32),
					new SQLiteParameter("@CurrencyRate", DbType.Decimal,8),
					new SQLiteParameter("@PaymentType", DbType.Int32,4),
					new SQLiteParameter("@PayImg", DbType.String,256)};
      parameters[0].Value = model.Id;
      parameters[1].Value = model.TenantId;
      parameters[2].Value = model.Code;
      parameters[3].Value = model.Name;
      parameters[4].Value = model.CurrencyId;
      parameters[5].Value = model.CurrencyCode;
      parameters[6].Value = model.CurrencyName;
      parameters[7].Value = model.CurrencyRate;
      parameters[8].Value = model.PaymentType;
      parameters[9].Value = model.PayImg;

      // Returns true only when the helper reports one or more affected rows.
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
    /// 删除全部数据
    /// </summary>
    public bool DeleteAllPayments()
    {
      // Removes every row, with no condition.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Payments ");
      SQLiteParameter[] parameters = {};

      // Returns false when the table was already empty: zero rows were affected even though the
      // statement ran.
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
    public VelnoFen.Model.Payments DataRowToModel(DataRow row)
    {
      // A null row yields a model with default values. A column absent from the row's table makes
      // the indexer throw, so rows must come from a query that selects all ten columns, as GetList
      // does. Database nulls arrive as DBNull, whose ToString is empty. Numeric fields then keep
      // their defaults, while text fields become empty strings rather than null.
      VelnoFen.Model.Payments model=new VelnoFen.Model.Payments();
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
        if(row["CurrencyId"]!=null && row["CurrencyId"].ToString()!="")
        {
          model.CurrencyId=long.Parse(row["CurrencyId"].ToString());
        }
        if(row["CurrencyCode"]!=null)
        {
          model.CurrencyCode=row["CurrencyCode"].ToString();
        }
        if(row["CurrencyName"]!=null)
        {
          model.CurrencyName=row["CurrencyName"].ToString();
        }
        if(row["CurrencyRate"]!=null && row["CurrencyRate"].ToString()!="")
        {
          // The value goes through ToString and decimal.Parse, both under the current culture, so
          // a stored 6.5 comes back as 6.5.
          model.CurrencyRate=decimal.Parse(row["CurrencyRate"].ToString());
        }
        if(row["PaymentType"]!=null && row["PaymentType"].ToString()!="")
        {
          model.PaymentType=int.Parse(row["PaymentType"].ToString());
        }
        if(row["PayImg"]!=null)
        {
          model.PayImg=row["PayImg"].ToString();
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
      strSql.Append("select Id,TenantId,Code,Name,CurrencyId,CurrencyCode,CurrencyName,CurrencyRate,PaymentType,PayImg ");
      strSql.Append(" FROM Payments ");
      // strWhere must not be null, since Trim would throw. A blank string lists every row.
      // Otherwise the text is appended verbatim after where, so it must be a complete SQL
      // condition such as "PaymentType=1".
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      return DbHelperSQLite.Query(strSql.ToString());
    }
    #endregion  基本方法
  }
}
