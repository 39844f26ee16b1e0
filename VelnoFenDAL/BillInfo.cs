/*
 * Reads and writes sale bill rows in the SQLite BillInfo table through DbHelperSQLite, mapping
 * between the table's columns and VelnoFen.Model.BillInfo. AddFiled and AddFiledOrder extend the
 * table with SchemaHelper. Add, Update, both GetModel overloads and GetList all name WxSheetNo,
 * addTime, YingShou, ZheKou, MoLing, ZhaoLing and OrderNum in their SQL, so those two steps must
 * run on an older table first. Add and Update bind model fields to named parameters. The selects
 * all read the same 31 columns, and each GetModel result is built by DataRowToModel.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:销售单
  /// </summary>
  public class BillInfo
  {
    /// <summary>
    /// Holds no fields; each method builds its own SQL and calls the static DbHelperSQLite, so
    /// instances carry no state between calls.
    /// </summary>
    public BillInfo()
    {}
    #region  基本方法
    /// <summary>
    /// 升级表结构: adds WxSheetNo, addTime, YingShou, ZheKou, MoLing, ZhaoLing where missing
    /// </summary>
    public void AddFiled()
    {
      // SchemaHelper.AddColumn gets the table, the column and a column definition text. Here the
      // four decimal columns carry default 0, while WxSheetNo and addTime get no default. These
      // six columns appear in every insert, update and select below, so this step must run before
      // any of them on an older table, or SQLite rejects the statement for an unknown column.
      SchemaHelper.AddColumn("BillInfo", "WxSheetNo", "varchar(64)");
      SchemaHelper.AddColumn("BillInfo", "addTime", "datetime");
      SchemaHelper.AddColumn("BillInfo", "YingShou", "decimal(18,4) default 0");
      SchemaHelper.AddColumn("BillInfo", "ZheKou", "decimal(18,4) default 0");
      SchemaHelper.AddColumn("BillInfo", "MoLing", "decimal(18,4) default 0");
      SchemaHelper.AddColumn("BillInfo", "ZhaoLing", "decimal(18,4) default 0");
    }
    /// <summary>
    /// 升级表结构: adds OrderNum where missing
    /// </summary>
    public void AddFiledOrder()
    {
      // A separate step from AddFiled; a table being upgraded needs both, because every insert,
      // update and select here names OrderNum as well.
      SchemaHelper.AddColumn("BillInfo", "OrderNum", "varchar(64)");
    }
    /// <summary>
    /// 增加一条数据, returns the new Id
    /// </summary>
    public int Add(VelnoFen.Model.BillInfo model)
    {
      // Inserts every column except Id, so the database picks the Id; model.Id is neither read nor
      // set here, and the caller learns the new Id only from the return value.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into BillInfo(");
      strSql.Append("TenantId,BranchId,DataFlag,BillNo,SaleWay,SaleMoney,SourceBillId,SourceBillNo,OperId,MemberId,MemberCode,MemberCardNo,MemberName,MemberPhone,Birthday,AccountScore,CategoryId,CategoryCode,CategoryName,Scheme,DiscountRate,IsCountScore,IsSaving,WxSheetNo,addTime,YingShou,ZheKou,MoLing,ZhaoLing,OrderNum)");
      strSql.Append(" values (");
      strSql.Append("@TenantId,@BranchId,@DataFlag,@BillNo,@SaleWay,@SaleMoney,@SourceBillId,@SourceBillNo,@OperId,@MemberId,@MemberCode,@MemberCardNo,@MemberName,@MemberPhone,@Birthday,@AccountScore,@CategoryId,@CategoryCode,@CategoryName,@Scheme,@DiscountRate,@IsCountScore,@IsSaving,@WxSheetNo,@addTime,@YingShou,@ZheKou,@MoLing,@ZhaoLing,@OrderNum)");
      // Sent in the same command text as the insert, so the value read back is the rowid this
      // insert produced.
      strSql.Append(";select LAST_INSERT_ROWID()");
      // The SQL binds by name, but the values below are set by position, so this array and the
      // index assignments must stay in the same order. Adding a column means touching the column
      // list, the values list, this array, the assignments, Update, both GetModel selects,
      // GetList, DataRowToModel and AddFiled.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@BranchId", DbType.Int64,8),
					new SQLiteParameter("@DataFlag", DbType.Int32,4),
					new SQLiteParameter("@BillNo", DbType.String,64),
					new SQLiteParameter("@SaleWay", DbType.Int32,4),
					new SQLiteParameter("@SaleMoney", DbType.Decimal,8),
					new SQLiteParameter("@SourceBillId", DbType.Int64,8),
					new SQLiteParameter("@SourceBillNo", DbType.String,64),
					new SQLiteParameter("@OperId", DbType.Int64,8),
					new SQLiteParameter("@MemberId", DbType.Int64,8),
					new SQLiteParameter("@MemberCode", DbType.String,64),
					new SQLiteParameter("@MemberCardNo", DbType.String,64),
					new SQLiteParameter("@MemberName", DbType.String,64),
					new SQLiteParameter("@MemberPhone", DbType.String,32),
					new SQLiteParameter("@Birthday", DbType.String,32),
					new SQLiteParameter("@AccountScore", DbType.Int32,4),
					new SQLiteParameter("@CategoryId", DbType.Int64,8),
					new SQLiteParameter("@CategoryCode", DbType.String,64),
					new SQLiteParameter("@CategoryName", DbType.String,64),
					new SQLiteParameter("@Scheme", DbType.String,32),
					new SQLiteParameter("@DiscountRate", DbType.Int32,4),
					new SQLiteParameter("@IsCountScore", DbType.String,1),
					new SQLiteParameter("@IsSaving", DbType.String,1),
					new SQLiteParameter("@WxSheetNo", DbType.String,64),
					new SQLiteParameter("@addTime", DbType.DateTime),
					new SQLiteParameter("@YingShou", DbType.Decimal,8),
					new SQLiteParameter("@ZheKou", DbType.Decimal,8),
					new SQLiteParameter("@MoLing", DbType.Decimal,8),
					new SQLiteParameter("@ZhaoLing", DbType.Decimal,8),
					new SQLiteParameter("@OrderNum", DbType.String,64)};
      parameters[0].Value = model.TenantId;
      parameters[1].Value = model.BranchId;
      parameters[2].Value = model.DataFlag;
      parameters[3].Value = model.BillNo;
      parameters[4].Value = model.SaleWay;
      parameters[5].Value = model.SaleMoney;
      parameters[6].Value = model.SourceBillId;
      parameters[7].Value = model.SourceBillNo;
      parameters[8].Value = model.OperId;
      parameters[9].Value = model.MemberId;
      parameters[10].Value = model.MemberCode;
      parameters[11].Value = model.MemberCardNo;
      parameters[12].Value = model.MemberName;
      parameters[13].Value = model.MemberPhone;
      parameters[14].Value = model.Birthday;
      parameters[15].Value = model.AccountScore;
      parameters[16].Value = model.CategoryId;
      parameters[17].Value = model.CategoryCode;
      parameters[18].Value = model.CategoryName;
      parameters[19].Value = model.Scheme;
      parameters[20].Value = model.DiscountRate;
      parameters[21].Value = model.IsCountScore;
      parameters[22].Value = model.IsSaving;
      parameters[23].Value = model.WxSheetNo;
      parameters[24].Value = model.addTime;
      parameters[25].Value = model.YingShou;
      parameters[26].Value = model.ZheKou;
      parameters[27].Value = model.MoLing;
      parameters[28].Value = model.ZhaoLing;
      parameters[29].Value = model.OrderNum;

      // A null result gives 0, so 0 means no Id came back. Otherwise the value is converted to
      // int; for example, a new row stored with rowid 42 makes Add return 42.
      object obj = DbHelperSQLite.GetSingle(strSql.ToString(),parameters);
      if (obj == null)
      {
        return 0;
      }
      else
      {
        return Convert.ToInt32(obj);
      }
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.BillInfo model)
    {
      // Writes all 30 data columns of the row whose Id equals model.Id, so every model field,
      // including ones the caller never set, replaces the stored value. Read the bill with
      // GetModel first when only a few fields should change.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("update BillInfo set ");
      strSql.Append("TenantId=@TenantId,");
      strSql.Append("BranchId=@BranchId,");
      strSql.Append("DataFlag=@DataFlag,");
      strSql.Append("BillNo=@BillNo,");
      strSql.Append("SaleWay=@SaleWay,");
      strSql.Append("SaleMoney=@SaleMoney,");
      strSql.Append("SourceBillId=@SourceBillId,");
      strSql.Append("SourceBillNo=@SourceBillNo,");
      strSql.Append("OperId=@OperId,");
      strSql.Append("MemberId=@MemberId,");
      strSql.Append("MemberCode=@MemberCode,");
      strSql.Append("MemberCardNo=@MemberCardNo,");
      strSql.Append("MemberName=@MemberName,");
      strSql.Append("MemberPhone=@MemberPhone,");
      strSql.Append("Birthday=@Birthday,");
      strSql.Append("AccountScore=@AccountScore,");
      strSql.Append("CategoryId=@CategoryId,");
      strSql.Append("CategoryCode=@CategoryCode,");
      strSql.Append("CategoryName=@CategoryName,");
      strSql.Append("Scheme=@Scheme,");
      strSql.Append("DiscountRate=@DiscountRate,");
      strSql.Append("IsCountScore=@IsCountScore,");
      strSql.Append("IsSaving=@IsSaving,");
      strSql.Append("WxSheetNo=@WxSheetNo,");
      strSql.Append("addTime=@addTime,");
      strSql.Append("YingShou=@YingShou,");
      strSql.Append("ZheKou=@ZheKou,");
      strSql.Append("MoLing=@MoLing,");
      strSql.Append("ZhaoLing=@ZhaoLing,");
      strSql.Append("OrderNum=@OrderNum");
      strSql.Append(" where Id=@Id ");
      // Same order as Add's array with @Id appended, which is why model.Id goes to index 30 and
      // the data fields keep indexes 0 to 29.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@BranchId", DbType.Int64,8),
					new SQLiteParameter("@DataFlag", DbType.Int32,4),
					new SQLiteParameter("@BillNo", DbType.String,64),
					new SQLiteParameter("@SaleWay", DbType.Int32,4),
					new SQLiteParameter("@SaleMoney", DbType.Decimal,8),
					new SQLiteParameter("@SourceBillId", DbType.Int64,8),
					new SQLiteParameter("@SourceBillNo", DbType.String,64),
					new SQLiteParameter("@OperId", DbType.Int64,8),
					new SQLiteParameter("@MemberId", DbType.Int64,8),
					new SQLiteParameter("@MemberCode", DbType.String,64),
					new SQLiteParameter("@MemberCardNo", DbType.String,64),
					new SQLiteParameter("@MemberName", DbType.String,64),
					new SQLiteParameter("@MemberPhone", DbType.String,32),
					new SQLiteParameter("@Birthday", DbType.String,32),
					new SQLiteParameter("@AccountScore", DbType.Int32,4),
					new SQLiteParameter("@CategoryId", DbType.Int64,8),
					new SQLiteParameter("@CategoryCode", DbType.String,64),
					new SQLiteParameter("@CategoryName", DbType.String,64),
					new SQLiteParameter("@Scheme", DbType.String,32),
					new SQLiteParameter("@DiscountRate", DbType.Int32,4),
					new SQLiteParameter("@IsCountScore", DbType.String,1),
					new SQLiteParameter("@IsSaving", DbType.String,1),
					new SQLiteParameter("@WxSheetNo", DbType.String,64),
					new SQLiteParameter("@addTime", DbType.DateTime),
					new SQLiteParameter("@YingShou", DbType.Decimal,8),
					new SQLiteParameter("@ZheKou", DbType.Decimal,8),
					new SQLiteParameter("@MoLing", DbType.Decimal,8),
					new SQLiteParameter("@ZhaoLing", DbType.Decimal,8),
					new SQLiteParameter("@OrderNum", DbType.String,64),
					new SQLiteParameter("@Id", DbType.Int32,4)};
      parameters[0].Value = model.TenantId;
      parameters[1].Value = model.BranchId;
      parameters[2].Value = model.DataFlag;
      parameters[3].Value = model.BillNo;
      parameters[4].Value = model.SaleWay;
      parameters[5].Value = model.SaleMoney;
      parameters[6].Value = model.SourceBillId;
      parameters[7].Value = model.SourceBillNo;
      parameters[8].Value = model.OperId;
      parameters[9].Value = model.MemberId;
      parameters[10].Value = model.MemberCode;
      parameters[11].Value = model.MemberCardNo;
      parameters[12].Value = model.MemberName;
      parameters[13].Value = model.MemberPhone;
      parameters[14].Value = model.Birthday;
      parameters[15].Value = model.AccountScore;
      parameters[16].Value = model.CategoryId;
      parameters[17].Value = model.CategoryCode;
      parameters[18].Value = model.CategoryName;
      parameters[19].Value = model.Scheme;
      parameters[20].Value = model.DiscountRate;
      parameters[21].Value = model.IsCountScore;
      parameters[22].Value = model.IsSaving;
      parameters[23].Value = model.WxSheetNo;
      parameters[24].Value = model.addTime;
      parameters[25].Value = model.YingShou;
      parameters[26].Value = model.ZheKou;
      parameters[27].Value = model.MoLing;
      parameters[28].Value = model.ZhaoLing;
      parameters[29].Value = model.OrderNum;
      parameters[30].Value = model.Id;

      // rows counts the bills changed; it is 0 when no row has model.Id, which returns false
      // rather than throwing.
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
    /// 得到最大ID (0 when there is no bill)
    /// </summary>
    public int GetMaxID()
    {
      // Reads the highest Id, not the number of bills: bills with Id 1, 2 and 7 give 7. A null
      // result gives 0.
      object obj = DbHelperSQLite.GetSingle("select max(Id) from BillInfo");
      if (obj == null)
      {
        return 0;
      }
      else
      {
        return Convert.ToInt32(obj);
      }
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.BillInfo GetModel(int Id)
    {
      // Maps only the first row of the result, or returns null when no row has this Id;
      // DataRowToModel itself never returns null.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,BranchId,DataFlag,BillNo,SaleWay,SaleMoney,SourceBillId,SourceBillNo,OperId,MemberId,MemberCode,MemberCardNo,MemberName,MemberPhone,Birthday,AccountScore,CategoryId,CategoryCode,CategoryName,Scheme,DiscountRate,IsCountScore,IsSaving,WxSheetNo,addTime,YingShou,ZheKou,MoLing,ZhaoLing,OrderNum from BillInfo ");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int32,4)};
      parameters[0].Value = Id;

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
    public VelnoFen.Model.BillInfo GetModel(string BillNo)
    {
      // Matches BillNo exactly. When several bills share a BillNo, the first row the query returns
      // is mapped, and the select has no order by, so which one that is can vary.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,BranchId,DataFlag,BillNo,SaleWay,SaleMoney,SourceBillId,SourceBillNo,OperId,MemberId,MemberCode,MemberCardNo,MemberName,MemberPhone,Birthday,AccountScore,CategoryId,CategoryCode,CategoryName,Scheme,DiscountRate,IsCountScore,IsSaving,WxSheetNo,addTime,YingShou,ZheKou,MoLing,ZhaoLing,OrderNum from BillInfo ");
      strSql.Append(" where BillNo=@BillNo ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@BillNo", DbType.String,64)};
      parameters[0].Value = BillNo;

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
    public VelnoFen.Model.BillInfo DataRowToModel(DataRow row)
    {
      // Starts from a new model, so each field whose column is NULL or empty keeps the model's
      // default, and a null row gives a blank model, not null. The row must contain all 31 columns
      // named here, because the DataRow indexer throws ArgumentException for a missing column;
      // rows from GetModel and GetList meet this.
      VelnoFen.Model.BillInfo model=new VelnoFen.Model.BillInfo();
      if (row != null)
      {
        // A database NULL comes back as DBNull.Value, which is never null but prints as an empty
        // string, so the second test is the one that skips NULLs. Text that is not a number makes
        // int.Parse throw FormatException.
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
        if(row["DataFlag"]!=null && row["DataFlag"].ToString()!="")
        {
          model.DataFlag=int.Parse(row["DataFlag"].ToString());
        }
        // Text columns get only the null test, which a DataRow value never fails, so a NULL BillNo
        // becomes an empty string in the model rather than null.
        if(row["BillNo"]!=null)
        {
          model.BillNo=row["BillNo"].ToString();
        }
        if(row["SaleWay"]!=null && row["SaleWay"].ToString()!="")
        {
          model.SaleWay=int.Parse(row["SaleWay"].ToString());
        }
        if(row["SaleMoney"]!=null && row["SaleMoney"].ToString()!="")
        {
          // ToString and decimal.Parse both use the current culture, so the value survives the
          // text round trip: a stored 12.5 prints as 12.5 and parses back to 12.5m.
          model.SaleMoney=decimal.Parse(row["SaleMoney"].ToString());
        }
        if(row["SourceBillId"]!=null && row["SourceBillId"].ToString()!="")
        {
          model.SourceBillId=long.Parse(row["SourceBillId"].ToString());
        }
        if(row["SourceBillNo"]!=null)
        {
          model.SourceBillNo=row["SourceBillNo"].ToString();
        }
        if(row["OperId"]!=null && row["OperId"].ToString()!="")
        {
          model.OperId=long.Parse(row["OperId"].ToString());
        }
        if(row["MemberId"]!=null && row["MemberId"].ToString()!="")
        {
          model.MemberId=long.Parse(row["MemberId"].ToString());
        }
        if(row["MemberCode"]!=null)
        {
          model.MemberCode=row["MemberCode"].ToString();
        }
        if(row["MemberCardNo"]!=null)
        {
          model.MemberCardNo=row["MemberCardNo"].ToString();
        }
        if(row["MemberName"]!=null)
        {
          model.MemberName=row["MemberName"].ToString();
        }
        if(row["MemberPhone"]!=null)
        {
          model.MemberPhone=row["MemberPhone"].ToString();
        }
        if(row["Birthday"]!=null)
        {
          model.Birthday=row["Birthday"].ToString();
        }
        if(row["AccountScore"]!=null && row["AccountScore"].ToString()!="")
        {
          model.AccountScore=int.Parse(row["AccountScore"].ToString());
        }
        if(row["CategoryId"]!=null && row["CategoryId"].ToString()!="")
        {
          model.CategoryId=long.Parse(row["CategoryId"].ToString());
        }
        if(row["CategoryCode"]!=null)
        {
          model.CategoryCode=row["CategoryCode"].ToString();
        }
        if(row["CategoryName"]!=null)
        {
          model.CategoryName=row["CategoryName"].ToString();
        }
        if(row["Scheme"]!=null)
        {
          model.Scheme=row["Scheme"].ToString();
        }
        if(row["DiscountRate"]!=null && row["DiscountRate"].ToString()!="")
        {
          // int.Parse accepts whole numbers only, so a DiscountRate stored with a fraction, such
          // as 9.5, throws FormatException here.
          model.DiscountRate=int.Parse(row["DiscountRate"].ToString());
        }
        if(row["IsCountScore"]!=null)
        {
          model.IsCountScore=row["IsCountScore"].ToString();
        }
        if(row["IsSaving"]!=null)
        {
          model.IsSaving=row["IsSaving"].ToString();
        }
        if(row["WxSheetNo"]!=null)
        {
          model.WxSheetNo=row["WxSheetNo"].ToString();
        }
        if(row["addTime"]!=null && row["addTime"].ToString()!="")
        {
          // DateTime.Parse reads the text in the current culture, the same culture ToString used
          // to print it; a NULL or empty addTime leaves the model's default.
          model.addTime=DateTime.Parse(row["addTime"].ToString());
        }
        if(row["YingShou"]!=null && row["YingShou"].ToString()!="")
        {
          model.YingShou=decimal.Parse(row["YingShou"].ToString());
        }
        if(row["ZheKou"]!=null && row["ZheKou"].ToString()!="")
        {
          model.ZheKou=decimal.Parse(row["ZheKou"].ToString());
        }
        if(row["MoLing"]!=null && row["MoLing"].ToString()!="")
        {
          model.MoLing=decimal.Parse(row["MoLing"].ToString());
        }
        if(row["ZhaoLing"]!=null && row["ZhaoLing"].ToString()!="")
        {
          model.ZhaoLing=decimal.Parse(row["ZhaoLing"].ToString());
        }
        if(row["OrderNum"]!=null)
        {
          model.OrderNum=row["OrderNum"].ToString();
        }
      }
      return model;
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public DataSet GetList(string strWhere)
    {
      // strWhere must not be null, because Trim() is called on it. Empty or blank text selects
      // every bill. Any other text is added after where as a SQL condition on the columns listed
      // above; for example, DataFlag=0 ends the query with FROM BillInfo where DataFlag=0.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,BranchId,DataFlag,BillNo,SaleWay,SaleMoney,SourceBillId,SourceBillNo,OperId,MemberId,MemberCode,MemberCardNo,MemberName,MemberPhone,Birthday,AccountScore,CategoryId,CategoryCode,CategoryName,Scheme,DiscountRate,IsCountScore,IsSaving,WxSheetNo,addTime,YingShou,ZheKou,MoLing,ZhaoLing,OrderNum ");
      strSql.Append(" FROM BillInfo ");
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      // The query runs without parameters, so any values must be written into strWhere itself; the
      // DataSet holds plain rows, not models.
      return DbHelperSQLite.Query(strSql.ToString());
    }
    #endregion  基本方法
  }
}
