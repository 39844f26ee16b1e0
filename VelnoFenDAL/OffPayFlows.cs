/*
 * Records payment lines in the SQLite table OffPayFlows and reads them back. Add inserts one line
 * per call from a model and leaves out Id. GetList selects every column, Id included, with an
 * optional caller-supplied where clause, and DataRowToModel turns one of the resulting rows into a
 * model. DataRowToModel reads the Id column, so it expects rows shaped like GetList's output
 * rather than Add's column list.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:支付流水
  /// </summary>
  public class OffPayFlows
  {
    public OffPayFlows()
    {}
    #region  基本方法
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.OffPayFlows model)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into OffPayFlows(");
      // Id is not in the column list, so the stored value comes from the table and not from
      // model.Id.
      strSql.Append("TenantId,BranchId,RowNo,PayFlag,PaymentId,PaymentCode,PaymentName,CurrencyId,CurrencyCode,CurrencyName,CurrencyRate,PayAmt,PayScore,PayCardNo,ChgAmount,Memo,BillInfoId,OperDate)");
      strSql.Append(" values (");
      strSql.Append("@TenantId,@BranchId,@RowNo,@PayFlag,@PaymentId,@PaymentCode,@PaymentName,@CurrencyId,@CurrencyCode,@CurrencyName,@CurrencyRate,@PayAmt,@PayScore,@PayCardNo,@ChgAmount,@Memo,@BillInfoId,@OperDate)");
      // The eighteen parameters are bound by position in the assignments below. Adding a column
      // means changing the column list, the placeholder list, this array and the indexes together.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@BranchId", DbType.Int64,8),
					new SQLiteParameter("@RowNo", DbType.Int32,4),
					new SQLiteParameter("@PayFlag", DbType.Int32,4),
					new SQLiteParameter("@PaymentId", DbType.Int64,8),
					new SQLiteParameter("@PaymentCode", DbType.String,64),
					new SQLiteParameter("@PaymentName", DbType.String,64),
					new SQLiteParameter("@CurrencyId", DbType.Int64,8),
					new SQLiteParameter("@CurrencyCode", DbType.String,32),
					new SQLiteParameter("@CurrencyName", DbType.String,32),
					new SQLiteParameter("@CurrencyRate", DbType.Decimal,8),
					new SQLiteParameter("@PayAmt", DbType.Decimal,8),
					new SQLiteParameter("@PayScore", DbType.Int32,4),
					new SQLiteParameter("@PayCardNo", DbType.String,64),
					new SQLiteParameter("@ChgAmount", DbType.Decimal,8),
					new SQLiteParameter("@Memo", DbType.String,256),
					new SQLiteParameter("@BillInfoId", DbType.Int32,4),
					new SQLiteParameter("@OperDate", DbType.DateTime)};
      parameters[0].Value = model.TenantId;
      parameters[1].Value = model.BranchId;
      parameters[2].Value = model.RowNo;
      parameters[3].Value = model.PayFlag;
      parameters[4].Value = model.PaymentId;
      parameters[5].Value = model.PaymentCode;
      parameters[6].Value = model.PaymentName;
      parameters[7].Value = model.CurrencyId;
      parameters[8].Value = model.CurrencyCode;
      parameters[9].Value = model.CurrencyName;
      parameters[10].Value = model.CurrencyRate;
      parameters[11].Value = model.PayAmt;
      parameters[12].Value = model.PayScore;
      parameters[13].Value = model.PayCardNo;
      parameters[14].Value = model.ChgAmount;
      parameters[15].Value = model.Memo;
      parameters[16].Value = model.BillInfoId;
      parameters[17].Value = model.OperDate;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns true when the row was inserted.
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
    public VelnoFen.Model.OffPayFlows DataRowToModel(DataRow row)
    {
      VelnoFen.Model.OffPayFlows model=new VelnoFen.Model.OffPayFlows();
      // A null row returns a model with every property at its default.
      if (row != null)
      {
        // Each numeric or date column is parsed only when its text is non-empty, so a NULL column
        // (DBNull, with text "") keeps the model default.
        if(row["Id"]!=null && row["Id"].ToString()!="")
        {
          model.Id=int.Parse(row["Id"].ToString());
        }
        if(row["TenantId"]!=null && row["TenantId"].ToString()!="")
        {
          model.TenantId=long.Parse(row["TenantId"].ToString());
        }
        if(row["BranchId"]!=null && row["BranchId"].ToString()!="")
        {
          model.BranchId=long.Parse(row["BranchId"].ToString());
        }
        if(row["RowNo"]!=null && row["RowNo"].ToString()!="")
        {
          model.RowNo=int.Parse(row["RowNo"].ToString());
        }
        if(row["PayFlag"]!=null && row["PayFlag"].ToString()!="")
        {
          model.PayFlag=int.Parse(row["PayFlag"].ToString());
        }
        if(row["PaymentId"]!=null && row["PaymentId"].ToString()!="")
        {
          model.PaymentId=long.Parse(row["PaymentId"].ToString());
        }
        if(row["PaymentCode"]!=null)
        {
          model.PaymentCode=row["PaymentCode"].ToString();
        }
        if(row["PaymentName"]!=null)
        {
          model.PaymentName=row["PaymentName"].ToString();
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
          model.CurrencyRate=decimal.Parse(row["CurrencyRate"].ToString());
        }
        if(row["PayAmt"]!=null && row["PayAmt"].ToString()!="")
        {
          model.PayAmt=decimal.Parse(row["PayAmt"].ToString());
        }
        if(row["PayScore"]!=null && row["PayScore"].ToString()!="")
        {
          model.PayScore=int.Parse(row["PayScore"].ToString());
        }
        if(row["PayCardNo"]!=null)
        {
          model.PayCardNo=row["PayCardNo"].ToString();
        }
        if(row["ChgAmount"]!=null && row["ChgAmount"].ToString()!="")
        {
          model.ChgAmount=decimal.Parse(row["ChgAmount"].ToString());
        }
        if(row["Memo"]!=null)
        {
          model.Memo=row["Memo"].ToString();
        }
        if(row["BillInfoId"]!=null && row["BillInfoId"].ToString()!="")
        {
          model.BillInfoId=int.Parse(row["BillInfoId"].ToString());
        }
        if(row["OperDate"]!=null && row["OperDate"].ToString()!="")
        {
          // DateTime.Parse reads the column's text form using the current culture, so the stored
          // format must parse under that culture.
          model.OperDate=DateTime.Parse(row["OperDate"].ToString());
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
      strSql.Append("select Id,TenantId,BranchId,RowNo,PayFlag,PaymentId,PaymentCode,PaymentName,CurrencyId,CurrencyCode,CurrencyName,CurrencyRate,PayAmt,PayScore,PayCardNo,ChgAmount,Memo,BillInfoId,OperDate ");
      strSql.Append(" FROM OffPayFlows ");
      // strWhere is appended as SQL text, so it must be a valid SQLite condition. Blank or
      // whitespace input lists every row, and a null argument throws at Trim.
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      // The query runs without parameters because the condition is already embedded in the text.
      return DbHelperSQLite.Query(strSql.ToString());
    }
    #endregion  基本方法
  }
}
