/*
 * Keeps sales-line records in the SQLite SaleFlows table and runs the queries built on them
 * through DbHelperSQLite. The two AddFiled methods bring older tables up to date and must run
 * before Add, because Add always names goods_sku_code, ZheKou and OrderNum. Add writes rows,
 * GetList reads them as a DataSet, DataRowToModel maps them one at a time, GetRecordCount counts
 * them and DeleteWhere removes them in bulk. GetTopList joins sales lines with Items and ItemPrice
 * to rank goods by total quantity sold.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:销售流水
  /// </summary>
  public class SaleFlows
  {
    public SaleFlows()
    {}
    #region  基本方法
    /// <summary>
    /// 升级表结构: adds goods_sku_code, ZheKou where missing
    /// </summary>
    public void AddFiled()
    {
      // Each call checks the table's existing columns first, so running this on an upgraded table
      // changes nothing. The two columns are checked independently, so one may be added while the
      // other already exists.
      SchemaHelper.AddColumn("SaleFlows", "goods_sku_code", "varchar(32)");
      SchemaHelper.AddColumn("SaleFlows", "ZheKou", "varchar(32)");
    }
    /// <summary>
    /// 升级表结构: adds OrderNum where missing
    /// </summary>
    public void AddFiledorder()
    {
      // Kept separate so OrderNum can be added on its own. Add, GetList and DataRowToModel all
      // expect this column as well as the two from AddFiled, so both upgrade methods are needed
      // before those are used on an older table.
      SchemaHelper.AddColumn("SaleFlows", "OrderNum", "varchar(64)");
    }
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.SaleFlows model)
    {
      // Forty-one columns are inserted and Id is not among them, so the table supplies it. When
      // adding a column, extend the column list, the values list, the parameter array and the
      // index-based assignments below together.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into SaleFlows(");
      strSql.Append("TenantId,BranchId,DataFlag,BillNo,RowNo,ItemId,ItemCode,ColorSizeNo,OriginalPrice,SalePrice,SaleQty,SaleMoney,DiscountType,DeductType,DeductValue,IsScore,MemberTimesCardId,ScoreValue,SalesmanId,SalesmanCode,SalesmanAmt,ItemName,ColorSizeName,IsDiscount,VipPrice,MinPrice,Specification,UnitName,CategoryId,BrandId,BakDiscountType,BakSalePrice,BakSaleMoney,BakDiscountType2,BakSalePrice2,BakSaleMoney2,MeasureFlag,ImagePath,goods_sku_code,ZheKou,OrderNum)");
      strSql.Append(" values (");
      strSql.Append("@TenantId,@BranchId,@DataFlag,@BillNo,@RowNo,@ItemId,@ItemCode,@ColorSizeNo,@OriginalPrice,@SalePrice,@SaleQty,@SaleMoney,@DiscountType,@DeductType,@DeductValue,@IsScore,@MemberTimesCardId,@ScoreValue,@SalesmanId,@SalesmanCode,@SalesmanAmt,@ItemName,@ColorSizeName,@IsDiscount,@VipPrice,@MinPrice,@Specification,@UnitName,@CategoryId,@BrandId,@BakDiscountType,@BakSalePrice,@BakSaleMoney,@BakDiscountType2,@BakSalePrice2,@BakSaleMoney2,@MeasureFlag,@ImagePath,@goods_sku_code,@ZheKou,@OrderNum)");
      // The one-character string parameters (DeductType, IsScore, IsDiscount, MeasureFlag) are
      // flags, while prices, quantities and amounts are decimals.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@TenantId", DbType.Int64,8),
					new SQLiteParameter("@BranchId", DbType.Int64,8),
					new SQLiteParameter("@DataFlag", DbType.Int32,4),
					new SQLiteParameter("@BillNo", DbType.String,64),
					new SQLiteParameter("@RowNo", DbType.Int32,4),
					new SQLiteParameter("@ItemId", DbType.Int64,8),
					new SQLiteParameter("@ItemCode", DbType.String,64),
					new SQLiteParameter("@ColorSizeNo", DbType.String,64),
					new SQLiteParameter("@OriginalPrice", DbType.Decimal,8),
					new SQLiteParameter("@SalePrice", DbType.Decimal,8),
					new SQLiteParameter("@SaleQty", DbType.Decimal,8),
					new SQLiteParameter("@SaleMoney", DbType.Decimal,8),
					new SQLiteParameter("@DiscountType", DbType.Int32,4),
					new SQLiteParameter("@DeductType", DbType.String,1),
					new SQLiteParameter("@DeductValue", DbType.Decimal,8),
					new SQLiteParameter("@IsScore", DbType.String,1),
					new SQLiteParameter("@MemberTimesCardId", DbType.Int64,8),
					new SQLiteParameter("@ScoreValue", DbType.Int32,4),
					new SQLiteParameter("@SalesmanId", DbType.Int64,8),
					new SQLiteParameter("@SalesmanCode", DbType.String,64),
					new SQLiteParameter("@SalesmanAmt", DbType.Decimal,8),
					new SQLiteParameter("@ItemName", DbType.String,128),
					new SQLiteParameter("@ColorSizeName", DbType.String,64),
					new SQLiteParameter("@IsDiscount", DbType.String,1),
					new SQLiteParameter("@VipPrice", DbType.Decimal,8),
					new SQLiteParameter("@MinPrice", DbType.Decimal,8),
					new SQLiteParameter("@Specification", DbType.String,128),
					new SQLiteParameter("@UnitName", DbType.String,32),
					new SQLiteParameter("@CategoryId", DbType.Int64,8),
					new SQLiteParameter("@BrandId", DbType.Int64,8),
					new SQLiteParameter("@BakDiscountType", DbType.Int32,4),
					new SQLiteParameter("@BakSalePrice", DbType.Decimal,8),
					new SQLiteParameter("@BakSaleMoney", DbType.Decimal,8),
					new SQLiteParameter("@BakDiscountType2", DbType.Int32,4),
					new SQLiteParameter("@BakSalePrice2", DbType.Decimal,8),
					new SQLiteParameter("@BakSaleMoney2", DbType.Decimal,8),
					new SQLiteParameter("@MeasureFlag", DbType.String,1),
					new SQLiteParameter("@ImagePath", DbType.String,128),
					new SQLiteParameter("@goods_sku_code", DbType.String,32),
					new SQLiteParameter("@ZheKou", DbType.String,32),
					new SQLiteParameter("@OrderNum", DbType.String,64)};
      // Each index refers to one entry in the array above. Inserting or moving an entry there
      // without shifting these lines would store values in the wrong columns, e.g. index 38 must
      // stay @goods_sku_code.
      parameters[0].Value = model.TenantId;
      parameters[1].Value = model.BranchId;
      parameters[2].Value = model.DataFlag;
      parameters[3].Value = model.BillNo;
      parameters[4].Value = model.RowNo;
      parameters[5].Value = model.ItemId;
      parameters[6].Value = model.ItemCode;
      parameters[7].Value = model.ColorSizeNo;
      parameters[8].Value = model.OriginalPrice;
      parameters[9].Value = model.SalePrice;
      parameters[10].Value = model.SaleQty;
      parameters[11].Value = model.SaleMoney;
      parameters[12].Value = model.DiscountType;
      parameters[13].Value = model.DeductType;
      parameters[14].Value = model.DeductValue;
      parameters[15].Value = model.IsScore;
      parameters[16].Value = model.MemberTimesCardId;
      parameters[17].Value = model.ScoreValue;
      parameters[18].Value = model.SalesmanId;
      parameters[19].Value = model.SalesmanCode;
      parameters[20].Value = model.SalesmanAmt;
      parameters[21].Value = model.ItemName;
      parameters[22].Value = model.ColorSizeName;
      parameters[23].Value = model.IsDiscount;
      parameters[24].Value = model.VipPrice;
      parameters[25].Value = model.MinPrice;
      parameters[26].Value = model.Specification;
      parameters[27].Value = model.UnitName;
      parameters[28].Value = model.CategoryId;
      parameters[29].Value = model.BrandId;
      parameters[30].Value = model.BakDiscountType;
      parameters[31].Value = model.BakSalePrice;
      parameters[32].Value = model.BakSaleMoney;
      parameters[33].Value = model.BakDiscountType2;
      parameters[34].Value = model.BakSalePrice2;
      parameters[35].Value = model.BakSaleMoney2;
      parameters[36].Value = model.MeasureFlag;
      parameters[37].Value = model.ImagePath;
      parameters[38].Value = model.goods_sku_code;
      parameters[39].Value = model.ZheKou;
      parameters[40].Value = model.OrderNum;

      // True when the helper reports at least one inserted row.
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
    /// 按条件删除数据
    /// </summary>
    public bool DeleteWhere(string strWhere)
    {
      // A blank strWhere deletes every sales line. Otherwise the caller's text follows where
      // verbatim, e.g. "BillNo='A1'" removes all lines of that bill. A null strWhere throws on
      // Trim.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from SaleFlows ");
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      // No parameters are passed, so any values must already be written into strWhere. The result
      // is false when nothing matched, including on an empty table.
      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString());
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
    public VelnoFen.Model.SaleFlows DataRowToModel(DataRow row)
    {
      // A null row gives a model with default values. Every column is read by name, and a missing
      // one makes the indexer throw, so the row should come from GetList, which selects all 42
      // columns including Id. Database nulls come back as DBNull, whose ToString is empty: numeric
      // and decimal fields keep their defaults, while text fields become empty strings.
      VelnoFen.Model.SaleFlows model=new VelnoFen.Model.SaleFlows();
      if (row != null)
      {
        if(row["Id"]!=null && row["Id"].ToString()!="")
        {
          // Id is parsed as int while the other identifiers are parsed as long, so an Id beyond
          // the Int32 range throws OverflowException.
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
        if(row["BillNo"]!=null)
        {
          model.BillNo=row["BillNo"].ToString();
        }
        if(row["RowNo"]!=null && row["RowNo"].ToString()!="")
        {
          model.RowNo=int.Parse(row["RowNo"].ToString());
        }
        if(row["ItemId"]!=null && row["ItemId"].ToString()!="")
        {
          model.ItemId=long.Parse(row["ItemId"].ToString());
        }
        if(row["ItemCode"]!=null)
        {
          model.ItemCode=row["ItemCode"].ToString();
        }
        if(row["ColorSizeNo"]!=null)
        {
          model.ColorSizeNo=row["ColorSizeNo"].ToString();
        }
        if(row["OriginalPrice"]!=null && row["OriginalPrice"].ToString()!="")
        {
          // Each decimal goes through ToString and decimal.Parse under the current culture, so a
          // stored 12.50 parses back to 12.50. Text the culture cannot read throws
          // FormatException.
          model.OriginalPrice=decimal.Parse(row["OriginalPrice"].ToString());
        }
        if(row["SalePrice"]!=null && row["SalePrice"].ToString()!="")
        {
          model.SalePrice=decimal.Parse(row["SalePrice"].ToString());
        }
        if(row["SaleQty"]!=null && row["SaleQty"].ToString()!="")
        {
          model.SaleQty=decimal.Parse(row["SaleQty"].ToString());
        }
        if(row["SaleMoney"]!=null && row["SaleMoney"].ToString()!="")
        {
          model.SaleMoney=decimal.Parse(row["SaleMoney"].ToString());
        }
        if(row["DiscountType"]!=null && row["DiscountType"].ToString()!="")
        {
          model.DiscountType=int.Parse(row["DiscountType"].ToString());
        }
        if(row["DeductType"]!=null)
        {
          model.DeductType=row["DeductType"].ToString();
        }
        if(row["DeductValue"]!=null && row["DeductValue"].ToString()!="")
        {
          model.DeductValue=decimal.Parse(row["DeductValue"].ToString());
        }
        if(row["IsScore"]!=null)
        {
          model.IsScore=row["IsScore"].ToString();
        }
        if(row["MemberTimesCardId"]!=null && row["MemberTimesCardId"].ToString()!="")
        {
          model.MemberTimesCardId=long.Parse(row["MemberTimesCardId"].ToString());
        }
        if(row["ScoreValue"]!=null && row["ScoreValue"].ToString()!="")
        {
          model.ScoreValue=int.Parse(row["ScoreValue"].ToString());
        }
        if(row["SalesmanId"]!=null && row["SalesmanId"].ToString()!="")
        {
          model.SalesmanId=long.Parse(row["SalesmanId"].ToString());
        }
        if(row["SalesmanCode"]!=null)
        {
          model.SalesmanCode=row["SalesmanCode"].ToString();
        }
        if(row["SalesmanAmt"]!=null && row["SalesmanAmt"].ToString()!="")
        {
          model.SalesmanAmt=decimal.Parse(row["SalesmanAmt"].ToString());
        }
        if(row["ItemName"]!=null)
        {
          model.ItemName=row["ItemName"].ToString();
        }
        if(row["ColorSizeName"]!=null)
        {
          model.ColorSizeName=row["ColorSizeName"].ToString();
        }
        if(row["IsDiscount"]!=null)
        {
          model.IsDiscount=row["IsDiscount"].ToString();
        }
        if(row["VipPrice"]!=null && row["VipPrice"].ToString()!="")
        {
          model.VipPrice=decimal.Parse(row["VipPrice"].ToString());
        }
        if(row["MinPrice"]!=null && row["MinPrice"].ToString()!="")
        {
          model.MinPrice=decimal.Parse(row["MinPrice"].ToString());
        }
        if(row["Specification"]!=null)
        {
          model.Specification=row["Specification"].ToString();
        }
        if(row["UnitName"]!=null)
        {
          model.UnitName=row["UnitName"].ToString();
        }
        if(row["CategoryId"]!=null && row["CategoryId"].ToString()!="")
        {
          model.CategoryId=long.Parse(row["CategoryId"].ToString());
        }
        if(row["BrandId"]!=null && row["BrandId"].ToString()!="")
        {
          model.BrandId=long.Parse(row["BrandId"].ToString());
        }
        if(row["BakDiscountType"]!=null && row["BakDiscountType"].ToString()!="")
        {
          model.BakDiscountType=int.Parse(row["BakDiscountType"].ToString());
        }
        if(row["BakSalePrice"]!=null && row["BakSalePrice"].ToString()!="")
        {
          model.BakSalePrice=decimal.Parse(row["BakSalePrice"].ToString());
        }
        if(row["BakSaleMoney"]!=null && row["BakSaleMoney"].ToString()!="")
        {
          model.BakSaleMoney=decimal.Parse(row["BakSaleMoney"].ToString());
        }
        if(row["BakDiscountType2"]!=null && row["BakDiscountType2"].ToString()!="")
        {
          model.BakDiscountType2=int.Parse(row["BakDiscountType2"].ToString());
        }
        if(row["BakSalePrice2"]!=null && row["BakSalePrice2"].ToString()!="")
        {
          model.BakSalePrice2=decimal.Parse(row["BakSalePrice2"].ToString());
        }
        if(row["BakSaleMoney2"]!=null && row["BakSaleMoney2"].ToString()!="")
        {
          model.BakSaleMoney2=decimal.Parse(row["BakSaleMoney2"].ToString());
        }
        if(row["MeasureFlag"]!=null)
        {
          model.MeasureFlag=row["MeasureFlag"].ToString();
        }
        if(row["ImagePath"]!=null)
        {
          model.ImagePath=row["ImagePath"].ToString();
        }
        // These last three columns exist only after AddFiled and AddFiledorder have run on the
        // table.
        if(row["goods_sku_code"]!=null)
        {
          model.goods_sku_code=row["goods_sku_code"].ToString();
        }
        if(row["ZheKou"]!=null)
        {
          model.ZheKou=row["ZheKou"].ToString();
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
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,BranchId,DataFlag,BillNo,RowNo,ItemId,ItemCode,ColorSizeNo,OriginalPrice,SalePrice,SaleQty,SaleMoney,DiscountType,DeductType,DeductValue,IsScore,MemberTimesCardId,ScoreValue,SalesmanId,SalesmanCode,SalesmanAmt,ItemName,ColorSizeName,IsDiscount,VipPrice,MinPrice,Specification,UnitName,CategoryId,BrandId,BakDiscountType,BakSalePrice,BakSaleMoney,BakDiscountType2,BakSalePrice2,BakSaleMoney2,MeasureFlag,ImagePath,goods_sku_code,ZheKou,OrderNum ");
      strSql.Append(" FROM SaleFlows ");
      // A null strWhere throws on Trim. A blank one returns every sales line; otherwise the
      // condition text is appended unchanged, e.g. "BillNo='A1'" returns the lines of one bill.
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      return DbHelperSQLite.Query(strSql.ToString());
    }
    /// <summary>
    /// 获取记录总数
    /// </summary>
    public int GetRecordCount(string strWhere)
    {
      StringBuilder strSql=new StringBuilder();
      // count(1) counts the rows matching strWhere, or all rows when it is blank.
      strSql.Append("select count(1) FROM SaleFlows ");
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      object obj = DbHelperSQLite.GetSingle(strSql.ToString());
      // A null scalar from the helper is reported as 0. Otherwise SQLite's integer count is
      // narrowed with Convert.ToInt32, so a count of 15 returns 15.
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
    /// 热销商品: the best-selling goods by quantity sold, with the price and unit of their default sale unit
    /// </summary>
    public DataSet GetTopList()
    {
      // Ranks goods by quantity sold across every sales line, with no date or branch filter, and
      // returns at most 20 rows.
      StringBuilder strSql=new StringBuilder();
      // ifnull prefers the ItemPrice price and unit name for the item's own unit, and falls back
      // to the Items values when no such row joined.
      strSql.Append("select Items.Id,Items.Code,Items.ShortName,ifnull(ItemPrice.sale_price,Items.SalePrice) as SalePrice1,");
      strSql.Append("ifnull(ItemPrice.sale_unit_name,Items.UnitName) as UnitName1,Items.ImagePath as ImagePath1,sum(SaleFlows.SaleQty) as SaleQty ");
      // The inner join drops sales lines whose ItemId has no matching Items row, so those lines
      // count toward no total.
      strSql.Append(" FROM SaleFlows inner join Items on Items.Id=SaleFlows.ItemId ");
      // The left join keeps items that have no ItemPrice row for Items.UnitId. Their ItemPrice
      // columns come back null, which triggers the ifnull fallbacks.
      strSql.Append(" left join ItemPrice on ItemPrice.goods_id=Items.Id and ItemPrice.sale_unit_id=Items.UnitId ");
      // Grouping by Items.Id sums all lines of one item, e.g. lines with SaleQty 2 and 3 give 5.
      // The descending order puts the largest total first before limit 20 cuts the list.
      strSql.Append(" group by Items.Id order by sum(SaleFlows.SaleQty) desc limit 20 ");
      return DbHelperSQLite.Query(strSql.ToString());
    }
    #endregion  基本方法
  }
}
