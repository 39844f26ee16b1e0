/*
 * Manages cashier and operator accounts in the SQLite table Operators, keyed by an Id the caller
 * supplies. Add, Update, Delete and DeleteAll write through DbHelperSQLite.ExecuteSql and report
 * whether any row was affected. Exists, ExistsManager and GetRecordCount read a single count value
 * through GetSingle. GetModel and GetList return rows, and GetModel maps the first one with
 * DataRowToModel. Add, Update and the selects all name LoginTime, so that column must exist, for
 * example through AddFiled, before they can run against a database.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:收银员
  /// </summary>
  public class Operators
  {
    public Operators()
    {}
    #region  基本方法
    /// <summary>
    /// 升级表结构: adds LoginTime where missing
    /// </summary>
    public void AddFiled()
    {
      // LoginTime is added with no default, so existing rows hold NULL, which DataRowToModel
      // skips.
      SchemaHelper.AddColumn("Operators", "LoginTime", "datetime");
    }
    /// <summary>
    /// 是否存在该记录
    /// </summary>
    public bool Exists(long Id)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select count(1) from Operators");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8)};
      parameters[0].Value = Id;

      // count(1) returns how many rows match. Convert.ToInt32 turns a null result into 0, which
      // gives false.
      return Convert.ToInt32(DbHelperSQLite.GetSingle(strSql.ToString(),parameters)) > 0;
    }
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.Operators model)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into Operators(");
      // Id is part of the column list, so the caller chooses the key, and Exists can check it
      // before the insert.
      strSql.Append("Id,TenantId,BranchId,TenantCode,BranchCode,Code,Name,EmployeeId,Status,IsCashier,PosGrant,DiscountLimit,DiscountAmount,Password,LoginTime)");
      strSql.Append(" values (");
      strSql.Append("@Id,@TenantId,@BranchId,@TenantCode,@BranchCode,@Code,@Name,@EmployeeId,@Status,@IsCashier,@PosGrant,@DiscountLimit,@DiscountAmount,@Password,@LoginTime)");
      // The fifteen parameters are bound by position below, so their order must match the
      // placeholder list.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8),
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@BranchId", DbType.Int64,8),
					new SQLiteParameter("@TenantCode", DbType.String,64),
					new SQLiteParameter("@BranchCode", DbType.String,64),
					new SQLiteParameter("@Code", DbType.String,64),
					new SQLiteParameter("@Name", DbType.String,64),
					new SQLiteParameter("@EmployeeId", DbType.Int64,8),
					new SQLiteParameter("@Status", DbType.String,8),
					new SQLiteParameter("@IsCashier", DbType.String,1),
					new SQLiteParameter("@PosGrant", DbType.Int32,4),
					new SQLiteParameter("@DiscountLimit", DbType.Int32,4),
					new SQLiteParameter("@DiscountAmount", DbType.Decimal,8),
					new SQLiteParameter("@Password", DbType.String,64),
					new SQLiteParameter("@LoginTime", DbType.DateTime)};
      parameters[0].Value = model.Id;
      parameters[1].Value = model.TenantId;
      parameters[2].Value = model.BranchId;
      parameters[3].Value = model.TenantCode;
      parameters[4].Value = model.BranchCode;
      parameters[5].Value = model.Code;
      parameters[6].Value = model.Name;
      parameters[7].Value = model.EmployeeId;
      parameters[8].Value = model.Status;
      parameters[9].Value = model.IsCashier;
      parameters[10].Value = model.PosGrant;
      parameters[11].Value = model.DiscountLimit;
      parameters[12].Value = model.DiscountAmount;
      parameters[13].Value = model.Password;
      parameters[14].Value = model.LoginTime;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns true when the row is added.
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
    public bool Update(VelnoFen.Model.Operators model)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("update Operators set ");
      strSql.Append("TenantId=@TenantId,");
      strSql.Append("BranchId=@BranchId,");
      strSql.Append("TenantCode=@TenantCode,");
      strSql.Append("BranchCode=@BranchCode,");
      strSql.Append("Code=@Code,");
      strSql.Append("Name=@Name,");
      strSql.Append("EmployeeId=@EmployeeId,");
      strSql.Append("Status=@Status,");
      strSql.Append("IsCashier=@IsCashier,");
      strSql.Append("PosGrant=@PosGrant,");
      strSql.Append("DiscountLimit=@DiscountLimit,");
      strSql.Append("DiscountAmount=@DiscountAmount,");
      strSql.Append("Password=@Password,");
      strSql.Append("LoginTime=@LoginTime");
      // Every column except Id is overwritten, so the model must carry current values for the
      // fields that are not changing, for example values loaded through GetModel.
      strSql.Append(" where Id=@Id ");
      // Id comes last in this array, so parameters[14] is the key; in Add it comes first.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@BranchId", DbType.Int64,8),
					new SQLiteParameter("@TenantCode", DbType.String,64),
					new SQLiteParameter("@BranchCode", DbType.String,64),
					new SQLiteParameter("@Code", DbType.String,64),
					new SQLiteParameter("@Name", DbType.String,64),
					new SQLiteParameter("@EmployeeId", DbType.Int64,8),
					new SQLiteParameter("@Status", DbType.String,8),
					new SQLiteParameter("@IsCashier", DbType.String,1),
					new SQLiteParameter("@PosGrant", DbType.Int32,4),
					new SQLiteParameter("@DiscountLimit", DbType.Int32,4),
					new SQLiteParameter("@DiscountAmount", DbType.Decimal,8),
					new SQLiteParameter("@Password", DbType.String,64),
					new SQLiteParameter("@LoginTime", DbType.DateTime),
					new SQLiteParameter("@Id", DbType.Int64,8)};
      parameters[0].Value = model.TenantId;
      parameters[1].Value = model.BranchId;
      parameters[2].Value = model.TenantCode;
      parameters[3].Value = model.BranchCode;
      parameters[4].Value = model.Code;
      parameters[5].Value = model.Name;
      parameters[6].Value = model.EmployeeId;
      parameters[7].Value = model.Status;
      parameters[8].Value = model.IsCashier;
      parameters[9].Value = model.PosGrant;
      parameters[10].Value = model.DiscountLimit;
      parameters[11].Value = model.DiscountAmount;
      parameters[12].Value = model.Password;
      parameters[13].Value = model.LoginTime;
      parameters[14].Value = model.Id;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns false when no operator has this Id, and Update does not insert a new one.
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
    /// 删除一条数据
    /// </summary>
    public bool Delete(long Id)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Operators ");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8)};
      parameters[0].Value = Id;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns true only when a row with this Id existed and was removed.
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
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Operators ");
      SQLiteParameter[] parameters = {};

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns false for an already empty table, since no rows are affected.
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
    public VelnoFen.Model.Operators GetModel(long Id)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,BranchId,TenantCode,BranchCode,Code,Name,EmployeeId,Status,IsCashier,PosGrant,DiscountLimit,DiscountAmount,Password,LoginTime from Operators ");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,8)};
      parameters[0].Value = Id;

      DataSet ds=DbHelperSQLite.Query(strSql.ToString(),parameters);
      // Returns null when the Id is unknown.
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
    public VelnoFen.Model.Operators DataRowToModel(DataRow row)
    {
      VelnoFen.Model.Operators model=new VelnoFen.Model.Operators();
      // A null row gives a model with every property at its default.
      if (row != null)
      {
        // Numeric and date columns holding NULL come back as DBNull with text "", so they are
        // skipped and keep the model defaults.
        if(row["Id"]!=null && row["Id"].ToString()!="")
        {
          model.Id=long.Parse(row["Id"].ToString());
        }
        if(row["TenantId"]!=null && row["TenantId"].ToString()!="")
        {
          model.TenantId=long.Parse(row["TenantId"].ToString());
        }
        if(row["BranchId"]!=null && row["BranchId"].ToString()!="")
        {
          model.BranchId=long.Parse(row["BranchId"].ToString());
        }
        if(row["TenantCode"]!=null)
        {
          model.TenantCode=row["TenantCode"].ToString();
        }
        if(row["BranchCode"]!=null)
        {
          model.BranchCode=row["BranchCode"].ToString();
        }
        if(row["Code"]!=null)
        {
          model.Code=row["Code"].ToString();
        }
        if(row["Name"]!=null)
        {
          model.Name=row["Name"].ToString();
        }
        if(row["EmployeeId"]!=null && row["EmployeeId"].ToString()!="")
        {
          model.EmployeeId=long.Parse(row["EmployeeId"].ToString());
        }
        // Status and IsCashier are read as text, and a NULL value becomes "".
        if(row["Status"]!=null)
        {
          model.Status=row["Status"].ToString();
        }
        if(row["IsCashier"]!=null)
        {
          model.IsCashier=row["IsCashier"].ToString();
        }
        if(row["PosGrant"]!=null && row["PosGrant"].ToString()!="")
        {
          model.PosGrant=int.Parse(row["PosGrant"].ToString());
        }
        if(row["DiscountLimit"]!=null && row["DiscountLimit"].ToString()!="")
        {
          model.DiscountLimit=int.Parse(row["DiscountLimit"].ToString());
        }
        if(row["DiscountAmount"]!=null && row["DiscountAmount"].ToString()!="")
        {
          model.DiscountAmount=decimal.Parse(row["DiscountAmount"].ToString());
        }
        if(row["Password"]!=null)
        {
          model.Password=row["Password"].ToString();
        }
        if(row["LoginTime"]!=null && row["LoginTime"].ToString()!="")
        {
          // DateTime.Parse uses the current culture, so the stored LoginTime text must parse under
          // that culture.
          model.LoginTime=DateTime.Parse(row["LoginTime"].ToString());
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
      strSql.Append("select Id,TenantId,BranchId,TenantCode,BranchCode,Code,Name,EmployeeId,Status,IsCashier,PosGrant,DiscountLimit,DiscountAmount,Password,LoginTime ");
      strSql.Append(" FROM Operators ");
      // strWhere goes into the SQL as written, so it must be valid SQLite condition text. Blank
      // input returns every operator, and null throws at Trim.
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      return DbHelperSQLite.Query(strSql.ToString());
    }
    /// <summary>
    /// 是否有此店长（EmployeeId 为 0）：账号、密码（resetPwd 形式）与商户都相符
    /// </summary>
    public bool ExistsManager(string Code, string Password, long TenantId)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select count(1) from Operators");
      // EmployeeId=0 limits the match to that kind of account. The password is compared as stored
      // text, so Password must be given in the same form the table holds.
      strSql.Append(" where Code=@Code and Password=@Password and TenantId=@TenantId and EmployeeId=0 ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Code", DbType.String),
					new SQLiteParameter("@Password", DbType.String),
					new SQLiteParameter("@TenantId", DbType.Int64,12)			};
      parameters[0].Value = Code;
      parameters[1].Value = Password;
      parameters[2].Value = TenantId;
      // Returns true when at least one row meets all four conditions.
      return Convert.ToInt32(DbHelperSQLite.GetSingle(strSql.ToString(), parameters)) > 0;
    }
    /// <summary>
    /// 获取记录总数
    /// </summary>
    public int GetRecordCount(string strWhere)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select count(1) FROM Operators ");
      // Follows the same where-clause rule as GetList: the text is appended as written, and blank
      // input means all rows.
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      object obj = DbHelperSQLite.GetSingle(strSql.ToString());
      // A null result from GetSingle is reported as zero rows.
      if (obj == null)
      {
        return 0;
      }
      else
      {
        return Convert.ToInt32(obj);
      }
    }
    #endregion  基本方法
  }
}
