/*
 * Maps the Items table of a SQLite database to and from VelnoFen.Model.Items objects, and sends
 * every statement through the DbHelperSQLite helpers. Reads by Id or by code select the full
 * column list and turn the first row into a model with DataRowToModel. Inserts either run at once
 * (Add) or are queued in a caller-owned SortedList, keyed by SQL text with the parameter array as
 * value, and then handed over together by AddSqlTran. List and count queries take caller-built
 * where and order-by fragments as raw SQL text, and page with limit and offset. Each write reports
 * success as an affected-row count above zero.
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
  /// 数据访问类:商品资料
  /// </summary>
  public class Items
  {
    /// <summary>
    /// Holds no state; each method builds its own SQL and parameters, so one instance can serve any
    /// number of calls in any order.
    /// </summary>
    public Items()
    {}
    #region  基本方法
    /// <summary>
    /// 是否存在该记录
    /// </summary>
    public bool Exists(Int64 Id)
    {
      // count(1) always returns exactly one row, so the scalar is 0 when the Id is absent and 1 or
      // more when it is present.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select count(1) from Items");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,12)			};
      parameters[0].Value = Id;

      // Convert.ToInt32 maps a null scalar to 0, which reads as not existing; any count of 1 or
      // more, for example 2 if an Id were stored twice, gives true.
      return Convert.ToInt32(DbHelperSQLite.GetSingle(strSql.ToString(), parameters)) > 0;
    }
        /// <summary>
        /// 是否存在该条码
        /// </summary>
    public bool ExistsCode(string Code)
    {
      // Matches only the Code column, unlike GetModelByCode, which also matches goods_sku_code; a
      // barcode stored only in goods_sku_code is reported as absent here.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select count(1) from Items");
      strSql.Append(" where Code=@Code ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Code", DbType.String,20)			};
      parameters[0].Value = Code;

      return Convert.ToInt32(DbHelperSQLite.GetSingle(strSql.ToString(), parameters)) > 0;
    }

    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.Items model)
    {
      // Inserts one row with all 37 columns, Id included, so the key written is whatever model.Id
      // holds when the call is made.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into Items(");
      // Each column here pairs with the same-named placeholder in the values list below, kept in
      // the same order so the two lists can be checked side by side.
      strSql.Append("Id,TenantId,Code,Name,ShortName,Mnemonic,Specification,UnitId,UnitName,CategoryId,BrandId,PurcPrice,SalePrice,VipPrice,VipPrice2,VipPrice3,VipPrice4,VipPrice5,MinPrice,IsDiscount,ItemType,PackFactor,DeductType,DeductValue,IsStock,ValidityDays,Status,IsSerialNo,IsColorSize,Description,FirstWord,MeasureFlag,ImagePath,ProductionDate,IsScore,ScoreValue,goods_sku_code)");
      strSql.Append(" values (");
      strSql.Append("@Id,@TenantId,@Code,@Name,@ShortName,@Mnemonic,@Specification,@UnitId,@UnitName,@CategoryId,@BrandId,@PurcPrice,@SalePrice,@VipPrice,@VipPrice2,@VipPrice3,@VipPrice4,@VipPrice5,@MinPrice,@IsDiscount,@ItemType,@PackFactor,@DeductType,@DeductValue,@IsStock,@ValidityDays,@Status,@IsSerialNo,@IsColorSize,@Description,@FirstWord,@MeasureFlag,@ImagePath,@ProductionDate,@IsScore,@ScoreValue,@goods_sku_code)");
      // The array order must match the index-based assignments below, running from parameters[0]
      // for Id to parameters[36] for goods_sku_code; adding a column means changing the column
      // list, the placeholder list, this array and the assignments at the same position.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,12),
					new SQLiteParameter("@TenantId", DbType.Int64,12),
					new SQLiteParameter("@Code", DbType.String,24),
					new SQLiteParameter("@Name", DbType.String),
					new SQLiteParameter("@ShortName", DbType.String),
					new SQLiteParameter("@Mnemonic", DbType.String,128),
					new SQLiteParameter("@Specification", DbType.String),
					new SQLiteParameter("@UnitId", DbType.Int64,12),
					new SQLiteParameter("@UnitName", DbType.String),
					new SQLiteParameter("@CategoryId", DbType.Int64,12),
					new SQLiteParameter("@BrandId", DbType.Int64,12),
					new SQLiteParameter("@PurcPrice", DbType.Decimal,8),
					new SQLiteParameter("@SalePrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice2", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice3", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice4", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice5", DbType.Decimal,8),
					new SQLiteParameter("@MinPrice", DbType.Decimal,8),
					new SQLiteParameter("@IsDiscount", DbType.String,1),
					new SQLiteParameter("@ItemType", DbType.String,1),
					new SQLiteParameter("@PackFactor", DbType.Decimal,8),
					new SQLiteParameter("@DeductType", DbType.String,1),
					new SQLiteParameter("@DeductValue", DbType.Decimal,8),
					new SQLiteParameter("@IsStock", DbType.String,1),
					new SQLiteParameter("@ValidityDays", DbType.Int16,2),
					new SQLiteParameter("@Status", DbType.String,1),
					new SQLiteParameter("@IsSerialNo", DbType.String,1),
					new SQLiteParameter("@IsColorSize", DbType.String,1),
					new SQLiteParameter("@Description", DbType.String),
					new SQLiteParameter("@FirstWord", DbType.String,1),
					new SQLiteParameter("@MeasureFlag", DbType.String,1),
					new SQLiteParameter("@ImagePath", DbType.String,128),
					new SQLiteParameter("@ProductionDate", DbType.DateTime),
					new SQLiteParameter("@IsScore", DbType.String,1),
					new SQLiteParameter("@ScoreValue", DbType.Int32,8),
					new SQLiteParameter("@goods_sku_code", DbType.String,32)};
      parameters[0].Value = model.Id;
      parameters[1].Value = model.TenantId;
      parameters[2].Value = model.Code;
      parameters[3].Value = model.Name;
      parameters[4].Value = model.ShortName;
      parameters[5].Value = model.Mnemonic;
      parameters[6].Value = model.Specification;
      parameters[7].Value = model.UnitId;
      parameters[8].Value = model.UnitName;
      parameters[9].Value = model.CategoryId;
      parameters[10].Value = model.BrandId;
      parameters[11].Value = model.PurcPrice;
      parameters[12].Value = model.SalePrice;
      parameters[13].Value = model.VipPrice;
      parameters[14].Value = model.VipPrice2;
      parameters[15].Value = model.VipPrice3;
      parameters[16].Value = model.VipPrice4;
      parameters[17].Value = model.VipPrice5;
      parameters[18].Value = model.MinPrice;
      parameters[19].Value = model.IsDiscount;
      parameters[20].Value = model.ItemType;
      parameters[21].Value = model.PackFactor;
      parameters[22].Value = model.DeductType;
      parameters[23].Value = model.DeductValue;
      parameters[24].Value = model.IsStock;
      parameters[25].Value = model.ValidityDays;
      parameters[26].Value = model.Status;
      parameters[27].Value = model.IsSerialNo;
      parameters[28].Value = model.IsColorSize;
      parameters[29].Value = model.Description;
      parameters[30].Value = model.FirstWord;
      parameters[31].Value = model.MeasureFlag;
      parameters[32].Value = model.ImagePath;
      parameters[33].Value = model.ProductionDate;
      parameters[34].Value = model.IsScore;
      parameters[35].Value = model.ScoreValue;
      parameters[36].Value = model.goods_sku_code;

      // ExecuteSql returns the number of affected rows, and a single insert gives 1, so true means
      // the row was written.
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
    /// 增加一条数据
    /// </summary>
    public SortedList AddSqlSortedList(SortedList sortedlist, VelnoFen.Model.Items model)
    {
      // Builds the same insert text and parameters as Add but does not run it; the pair is stored
      // in the caller's list so that AddSqlTran can execute it later with other queued statements.
      StringBuilder strSql = new StringBuilder();
      strSql.Append("insert into Items(");
      strSql.Append("Id,TenantId,Code,Name,ShortName,Mnemonic,Specification,UnitId,UnitName,CategoryId,BrandId,PurcPrice,SalePrice,VipPrice,VipPrice2,VipPrice3,VipPrice4,VipPrice5,MinPrice,IsDiscount,ItemType,PackFactor,DeductType,DeductValue,IsStock,ValidityDays,Status,IsSerialNo,IsColorSize,Description,FirstWord,MeasureFlag,ImagePath,ProductionDate,IsScore,ScoreValue,goods_sku_code)");
      strSql.Append(" values (");
      strSql.Append("@Id,@TenantId,@Code,@Name,@ShortName,@Mnemonic,@Specification,@UnitId,@UnitName,@CategoryId,@BrandId,@PurcPrice,@SalePrice,@VipPrice,@VipPrice2,@VipPrice3,@VipPrice4,@VipPrice5,@MinPrice,@IsDiscount,@ItemType,@PackFactor,@DeductType,@DeductValue,@IsStock,@ValidityDays,@Status,@IsSerialNo,@IsColorSize,@Description,@FirstWord,@MeasureFlag,@ImagePath,@ProductionDate,@IsScore,@ScoreValue,@goods_sku_code)");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,12),
					new SQLiteParameter("@TenantId", DbType.Int64,12),
					new SQLiteParameter("@Code", DbType.String,24),
					new SQLiteParameter("@Name", DbType.String),
					new SQLiteParameter("@ShortName", DbType.String),
					new SQLiteParameter("@Mnemonic", DbType.String,128),
					new SQLiteParameter("@Specification", DbType.String),
					new SQLiteParameter("@UnitId", DbType.Int64,12),
					new SQLiteParameter("@UnitName", DbType.String),
					new SQLiteParameter("@CategoryId", DbType.Int64,12),
					new SQLiteParameter("@BrandId", DbType.Int64,12),
					new SQLiteParameter("@PurcPrice", DbType.Decimal,8),
					new SQLiteParameter("@SalePrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice2", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice3", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice4", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice5", DbType.Decimal,8),
					new SQLiteParameter("@MinPrice", DbType.Decimal,8),
					new SQLiteParameter("@IsDiscount", DbType.String,1),
					new SQLiteParameter("@ItemType", DbType.String,1),
					new SQLiteParameter("@PackFactor", DbType.Decimal,8),
					new SQLiteParameter("@DeductType", DbType.String,1),
					new SQLiteParameter("@DeductValue", DbType.Decimal,8),
					new SQLiteParameter("@IsStock", DbType.String,1),
					new SQLiteParameter("@ValidityDays", DbType.Int16,2),
					new SQLiteParameter("@Status", DbType.String,1),
					new SQLiteParameter("@IsSerialNo", DbType.String,1),
					new SQLiteParameter("@IsColorSize", DbType.String,1),
					new SQLiteParameter("@Description", DbType.String),
					new SQLiteParameter("@FirstWord", DbType.String,1),
					new SQLiteParameter("@MeasureFlag", DbType.String,1),
					new SQLiteParameter("@ImagePath", DbType.String,128),
					new SQLiteParameter("@ProductionDate", DbType.DateTime),
					new SQLiteParameter("@IsScore", DbType.String,1),
					new SQLiteParameter("@ScoreValue", DbType.Int32,8),
					new SQLiteParameter("@goods_sku_code", DbType.String,32)};
      parameters[0].Value = model.Id;
      parameters[1].Value = model.TenantId;
      parameters[2].Value = model.Code;
      parameters[3].Value = model.Name;
      parameters[4].Value = model.ShortName;
      parameters[5].Value = model.Mnemonic;
      parameters[6].Value = model.Specification;
      parameters[7].Value = model.UnitId;
      parameters[8].Value = model.UnitName;
      parameters[9].Value = model.CategoryId;
      parameters[10].Value = model.BrandId;
      parameters[11].Value = model.PurcPrice;
      parameters[12].Value = model.SalePrice;
      parameters[13].Value = model.VipPrice;
      parameters[14].Value = model.VipPrice2;
      parameters[15].Value = model.VipPrice3;
      parameters[16].Value = model.VipPrice4;
      parameters[17].Value = model.VipPrice5;
      parameters[18].Value = model.MinPrice;
      parameters[19].Value = model.IsDiscount;
      parameters[20].Value = model.ItemType;
      parameters[21].Value = model.PackFactor;
      parameters[22].Value = model.DeductType;
      parameters[23].Value = model.DeductValue;
      parameters[24].Value = model.IsStock;
      parameters[25].Value = model.ValidityDays;
      parameters[26].Value = model.Status;
      parameters[27].Value = model.IsSerialNo;
      parameters[28].Value = model.IsColorSize;
      parameters[29].Value = model.Description;
      parameters[30].Value = model.FirstWord;
      parameters[31].Value = model.MeasureFlag;
      parameters[32].Value = model.ImagePath;
      parameters[33].Value = model.ProductionDate;
      parameters[34].Value = model.IsScore;
      parameters[35].Value = model.ScoreValue;
      parameters[36].Value = model.goods_sku_code;
      
      // The key is the SQL text, which is identical for every model, and SortedList.Add throws
      // ArgumentException on a duplicate key; one list can therefore hold this insert for only one
      // item, while statements with different text can share the list.
      sortedlist.Add(strSql.ToString(), parameters);

      // Returns the same list instance it was given, so calls can be chained or the result
      // ignored.
      return sortedlist;
    }
    /// <summary>
    /// 交易执行批量添加
    /// </summary>
    public void AddSqlTran(SortedList sortedlist)
    {
      // Passes every queued statement to DbHelperSQLite.ExecuteSqlTran in one call; this method
      // returns nothing, so the caller gets no row count back.
      DbHelperSQLite.ExecuteSqlTran(sortedlist);
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.Items model)
    {
      // Overwrites every column except Id on the row whose Id equals model.Id, so any property the
      // caller left unset replaces the stored value.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("update Items set ");
      strSql.Append("TenantId=@TenantId,");
      strSql.Append("Code=@Code,");
      strSql.Append("Name=@Name,");
      strSql.Append("ShortName=@ShortName,");
      strSql.Append("Mnemonic=@Mnemonic,");
      strSql.Append("Specification=@Specification,");
      strSql.Append("UnitId=@UnitId,");
			strSql.Append("UnitName=@UnitName,");
			strSql.Append("CategoryId=@CategoryId,");
			strSql.Append("BrandId=@BrandId,");
			strSql.Append("PurcPrice=@PurcPrice,");
			strSql.Append("SalePrice=@SalePrice,");
			strSql.Append("VipPrice=@VipPrice,");
			strSql.Append("VipPrice2=@VipPrice2,");
			strSql.Append("VipPrice3=@VipPrice3,");
			strSql.Append("VipPrice4=@VipPrice4,");
			strSql.Append("VipPrice5=@VipPrice5,");
			strSql.Append("MinPrice=@MinPrice,");
			strSql.Append("IsDiscount=@IsDiscount,");
			strSql.Append("ItemType=@ItemType,");
			strSql.Append("PackFactor=@PackFactor,");
			strSql.Append("DeductType=@DeductType,");
			strSql.Append("DeductValue=@DeductValue,");
			strSql.Append("IsStock=@IsStock,");
			strSql.Append("ValidityDays=@ValidityDays,");
			strSql.Append("Status=@Status,");
			strSql.Append("IsSerialNo=@IsSerialNo,");
			strSql.Append("IsColorSize=@IsColorSize,");
			strSql.Append("Description=@Description,");
			strSql.Append("FirstWord=@FirstWord,");
			strSql.Append("MeasureFlag=@MeasureFlag,");
			strSql.Append("ImagePath=@ImagePath,");
			strSql.Append("ProductionDate=@ProductionDate,");
			strSql.Append("IsScore=@IsScore,");
			strSql.Append("ScoreValue=@ScoreValue,");
			strSql.Append("goods_sku_code=@goods_sku_code ");
			strSql.Append(" where Id=@Id ");
			// Unlike Add, @Id comes last because it belongs to the where clause, so every index
			// below is one lower than in Add: parameters[0] is TenantId and parameters[36] is Id.
			SQLiteParameter[] parameters = {
					new SQLiteParameter("@TenantId", DbType.Int64,12),
					new SQLiteParameter("@Code", DbType.String,24),
					new SQLiteParameter("@Name", DbType.String),
					new SQLiteParameter("@ShortName", DbType.String),
					new SQLiteParameter("@Mnemonic", DbType.String,128),
					new SQLiteParameter("@Specification", DbType.String),
					new SQLiteParameter("@UnitId", DbType.Int64,12),
					new SQLiteParameter("@UnitName", DbType.String),
					new SQLiteParameter("@CategoryId", DbType.Int64,12),
					new SQLiteParameter("@BrandId", DbType.Int64,12),
					new SQLiteParameter("@PurcPrice", DbType.Decimal,8),
					new SQLiteParameter("@SalePrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice2", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice3", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice4", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice5", DbType.Decimal,8),
					new SQLiteParameter("@MinPrice", DbType.Decimal,8),
					new SQLiteParameter("@IsDiscount", DbType.String,1),
					new SQLiteParameter("@ItemType", DbType.String,1),
					new SQLiteParameter("@PackFactor", DbType.Decimal,8),
					new SQLiteParameter("@DeductType", DbType.String,1),
					new SQLiteParameter("@DeductValue", DbType.Decimal,8),
					new SQLiteParameter("@IsStock", DbType.String,1),
					new SQLiteParameter("@ValidityDays", DbType.Int16,2),
					new SQLiteParameter("@Status", DbType.String,1),
					new SQLiteParameter("@IsSerialNo", DbType.String,1),
					new SQLiteParameter("@IsColorSize", DbType.String,1),
					new SQLiteParameter("@Description", DbType.String),
					new SQLiteParameter("@FirstWord", DbType.String,1),
					new SQLiteParameter("@MeasureFlag", DbType.String,1),
					new SQLiteParameter("@ImagePath", DbType.String,128),
					new SQLiteParameter("@ProductionDate", DbType.DateTime),
					new SQLiteParameter("@IsScore", DbType.String,1),
					new SQLiteParameter("@ScoreValue", DbType.Int32,8),
					new SQLiteParameter("@goods_sku_code", DbType.String,32),
					new SQLiteParameter("@Id", DbType.Int64,12)};
			parameters[0].Value = model.TenantId;
			parameters[1].Value = model.Code;
			parameters[2].Value = model.Name;
			parameters[3].Value = model.ShortName;
			parameters[4].Value = model.Mnemonic;
			parameters[5].Value = model.Specification;
			parameters[6].Value = model.UnitId;
			parameters[7].Value = model.UnitName;
			parameters[8].Value = model.CategoryId;
			parameters[9].Value = model.BrandId;
			parameters[10].Value = model.PurcPrice;
			parameters[11].Value = model.SalePrice;
			parameters[12].Value = model.VipPrice;
			parameters[13].Value = model.VipPrice2;
			parameters[14].Value = model.VipPrice3;
			parameters[15].Value = model.VipPrice4;
			parameters[16].Value = model.VipPrice5;
			parameters[17].Value = model.MinPrice;
			parameters[18].Value = model.IsDiscount;
			parameters[19].Value = model.ItemType;
			parameters[20].Value = model.PackFactor;
			parameters[21].Value = model.DeductType;
			parameters[22].Value = model.DeductValue;
			parameters[23].Value = model.IsStock;
			parameters[24].Value = model.ValidityDays;
			parameters[25].Value = model.Status;
			parameters[26].Value = model.IsSerialNo;
			parameters[27].Value = model.IsColorSize;
			parameters[28].Value = model.Description;
			parameters[29].Value = model.FirstWord;
			parameters[30].Value = model.MeasureFlag;
			parameters[31].Value = model.ImagePath;
			parameters[32].Value = model.ProductionDate;
			parameters[33].Value = model.IsScore;
			parameters[34].Value = model.ScoreValue;
			parameters[35].Value = model.goods_sku_code;
			// Id is only the match key and is never changed; if no row has this Id, nothing is
			// updated and the method returns false.
			parameters[36].Value = model.Id;

			// In SQLite a matched row counts as changed even if its values are the same, so 1
			// means the Id was found and 0 means it was not.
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
    /// Builds and runs the same full-column update as Update at once, with the same parameter
    /// layout and the same true-when-a-row-matched result.
    /// </summary>
    public bool UpdateAll(SortedList sortedlist, VelnoFen.Model.Items model)
    {
      StringBuilder strSql = new StringBuilder();
      strSql.Append("update Items set ");
      strSql.Append("TenantId=@TenantId,");
      strSql.Append("Code=@Code,");
      strSql.Append("Name=@Name,");
      strSql.Append("ShortName=@ShortName,");
      strSql.Append("Mnemonic=@Mnemonic,");
      strSql.Append("Specification=@Specification,");
      strSql.Append("UnitId=@UnitId,");
      strSql.Append("UnitName=@UnitName,");
      strSql.Append("CategoryId=@CategoryId,");
      strSql.Append("BrandId=@BrandId,");
      strSql.Append("PurcPrice=@PurcPrice,");
      strSql.Append("SalePrice=@SalePrice,");
      strSql.Append("VipPrice=@VipPrice,");
      strSql.Append("VipPrice2=@VipPrice2,");
      strSql.Append("VipPrice3=@VipPrice3,");
      strSql.Append("VipPrice4=@VipPrice4,");
      strSql.Append("VipPrice5=@VipPrice5,");
      strSql.Append("MinPrice=@MinPrice,");
      strSql.Append("IsDiscount=@IsDiscount,");
      strSql.Append("ItemType=@ItemType,");
      strSql.Append("PackFactor=@PackFactor,");
      strSql.Append("DeductType=@DeductType,");
      strSql.Append("DeductValue=@DeductValue,");
      strSql.Append("IsStock=@IsStock,");
      strSql.Append("ValidityDays=@ValidityDays,");
      strSql.Append("Status=@Status,");
      strSql.Append("IsSerialNo=@IsSerialNo,");
      strSql.Append("IsColorSize=@IsColorSize,");
      strSql.Append("Description=@Description,");
      strSql.Append("FirstWord=@FirstWord,");
      strSql.Append("MeasureFlag=@MeasureFlag,");
      strSql.Append("ImagePath=@ImagePath,");
      strSql.Append("ProductionDate=@ProductionDate,");
      strSql.Append("IsScore=@IsScore,");
      strSql.Append("ScoreValue=@ScoreValue,");
      strSql.Append("goods_sku_code=@goods_sku_code ");
      strSql.Append(" where Id=@Id ");
      // Same layout as in Update, with @Id last at index 36 to match the where clause.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@TenantId", DbType.Int64,12),
					new SQLiteParameter("@Code", DbType.String,24),
					new SQLiteParameter("@Name", DbType.String),
					new SQLiteParameter("@ShortName", DbType.String),
					new SQLiteParameter("@Mnemonic", DbType.String,128),
					new SQLiteParameter("@Specification", DbType.String),
					new SQLiteParameter("@UnitId", DbType.Int64,12),
					new SQLiteParameter("@UnitName", DbType.String),
					new SQLiteParameter("@CategoryId", DbType.Int64,12),
					new SQLiteParameter("@BrandId", DbType.Int64,12),
					new SQLiteParameter("@PurcPrice", DbType.Decimal,8),
					new SQLiteParameter("@SalePrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice2", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice3", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice4", DbType.Decimal,8),
					new SQLiteParameter("@VipPrice5", DbType.Decimal,8),
					new SQLiteParameter("@MinPrice", DbType.Decimal,8),
					new SQLiteParameter("@IsDiscount", DbType.String,1),
					new SQLiteParameter("@ItemType", DbType.String,1),
					new SQLiteParameter("@PackFactor", DbType.Decimal,8),
					new SQLiteParameter("@DeductType", DbType.String,1),
					new SQLiteParameter("@DeductValue", DbType.Decimal,8),
					new SQLiteParameter("@IsStock", DbType.String,1),
					new SQLiteParameter("@ValidityDays", DbType.Int16,2),
					new SQLiteParameter("@Status", DbType.String,1),
					new SQLiteParameter("@IsSerialNo", DbType.String,1),
					new SQLiteParameter("@IsColorSize", DbType.String,1),
					new SQLiteParameter("@Description", DbType.String),
					new SQLiteParameter("@FirstWord", DbType.String,1),
					new SQLiteParameter("@MeasureFlag", DbType.String,1),
					new SQLiteParameter("@ImagePath", DbType.String,128),
					new SQLiteParameter("@ProductionDate", DbType.DateTime),
					new SQLiteParameter("@IsScore", DbType.String,1),
					new SQLiteParameter("@ScoreValue", DbType.Int32,8),
					new SQLiteParameter("@goods_sku_code", DbType.String,32),
					new SQLiteParameter("@Id", DbType.Int64,12)};
      parameters[0].Value = model.TenantId;
      parameters[1].Value = model.Code;
      parameters[2].Value = model.Name;
      parameters[3].Value = model.ShortName;
      parameters[4].Value = model.Mnemonic;
      parameters[5].Value = model.Specification;
      parameters[6].Value = model.UnitId;
      parameters[7].Value = model.UnitName;
      parameters[8].Value = model.CategoryId;
      parameters[9].Value = model.BrandId;
      parameters[10].Value = model.PurcPrice;
      parameters[11].Value = model.SalePrice;
      parameters[12].Value = model.VipPrice;
      parameters[13].Value = model.VipPrice2;
      parameters[14].Value = model.VipPrice3;
      parameters[15].Value = model.VipPrice4;
      parameters[16].Value = model.VipPrice5;
      parameters[17].Value = model.MinPrice;
      parameters[18].Value = model.IsDiscount;
      parameters[19].Value = model.ItemType;
      parameters[20].Value = model.PackFactor;
      parameters[21].Value = model.DeductType;
      parameters[22].Value = model.DeductValue;
      parameters[23].Value = model.IsStock;
      parameters[24].Value = model.ValidityDays;
      parameters[25].Value = model.Status;
      parameters[26].Value = model.IsSerialNo;
      parameters[27].Value = model.IsColorSize;
      parameters[28].Value = model.Description;
      parameters[29].Value = model.FirstWord;
      parameters[30].Value = model.MeasureFlag;
      parameters[31].Value = model.ImagePath;
      parameters[32].Value = model.ProductionDate;
      parameters[33].Value = model.IsScore;
      parameters[34].Value = model.ScoreValue;
      parameters[35].Value = model.goods_sku_code;
      parameters[36].Value = model.Id;

      int rows = DbHelperSQLite.ExecuteSql(strSql.ToString(), parameters);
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
    public bool Delete(Int64 Id)
    {
      
      // Removes the single row with the given Id; a return of false means no row had that Id, not
      // that the delete failed.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Items ");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,12)			};
      parameters[0].Value = Id;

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
    public bool DeleteAll()
    {
      
      // With no where clause, this delete removes every row in Items.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Items ");
      // The empty parameter array selects the same ExecuteSql overload that the other writes use.
      SQLiteParameter[] parameters = {};

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns false when the table was already empty, because 0 rows were affected even though
      // the statement ran.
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
    /// 批量删除数据
    /// </summary>
    public bool DeleteList(string Idlist)
    {
      // Idlist goes into the statement as raw text inside the parentheses, so it must already be a
      // comma-separated list of Ids; for example "3,7,12" gives where Id in (3,7,12).
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from Items ");
      strSql.Append(" where Id in ("+Idlist + ")  ");
      // Uses the ExecuteSql overload without parameters, since the Ids are part of the text; true
      // means at least one listed Id was deleted, so a list that only partly matches still returns
      // true.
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


    #endregion  基本方法

    #region  扩展方法

    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.Items GetModel(Int64 Id)
    {
      
      // Selects exactly the columns DataRowToModel reads; dropping one here would make that method
      // throw, because indexing a DataRow by an unknown column name raises ArgumentException.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,Code,Name,ShortName,Mnemonic,Specification,UnitId,UnitName,CategoryId,BrandId,PurcPrice,SalePrice,VipPrice,VipPrice2,VipPrice3,VipPrice4,VipPrice5,MinPrice,IsDiscount,ItemType,PackFactor,DeductType,DeductValue,IsStock,ValidityDays,Status,IsSerialNo,IsColorSize,Description,FirstWord,MeasureFlag,ImagePath,ProductionDate,IsScore,ScoreValue,goods_sku_code from Items ");
      strSql.Append(" where Id=@Id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Id", DbType.Int64,12)			};
      parameters[0].Value = Id;

      DataSet ds=DbHelperSQLite.Query(strSql.ToString(),parameters);
      // Reads the first table of the returned DataSet; zero rows maps to null, so callers must
      // check for null before using the model.
      if(ds.Tables[0].Rows.Count>0)
      {
        // If several rows shared the Id, only the first one returned is used.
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
    public VelnoFen.Model.Items DataRowToModel(DataRow row)
    {
      // Copies one row into a new model field by field, and requires a row whose table has all 37
      // column names, since row[name] throws for a missing column.
      VelnoFen.Model.Items model=new VelnoFen.Model.Items();
      // A null row yields a model with its default property values rather than null, unlike
      // GetModel, which returns null when nothing is found.
      if (row != null)
      {
        // A database NULL arrives as DBNull.Value rather than null, and its ToString() is empty,
        // so the empty-string test is what skips NULL numbers; the null test alone does not catch
        // them.
        if(row["Id"]!=null && row["Id"].ToString()!="")
        {
          // The value is parsed from its text form, so a stored 42 becomes "42" and then 42L; text
          // that is not a number would throw FormatException.
          model.Id=long.Parse(row["Id"].ToString());
        }
        if(row["TenantId"]!=null && row["TenantId"].ToString()!="")
        {
          model.TenantId=long.Parse(row["TenantId"].ToString());
        }
        // Text columns have no empty check, so a NULL Code becomes an empty string rather than
        // null.
        if(row["Code"]!=null)
        {
          model.Code=row["Code"].ToString();
        }
        if(row["Name"]!=null)
        {
          model.Name=row["Name"].ToString();
        }
        if(row["ShortName"]!=null)
        {
          model.ShortName=row["ShortName"].ToString();
        }
        if(row["Mnemonic"]!=null)
        {
          model.Mnemonic=row["Mnemonic"].ToString();
        }
        if(row["Specification"]!=null)
        {
          model.Specification=row["Specification"].ToString();
        }
        if(row["UnitId"]!=null && row["UnitId"].ToString()!="")
        {
          model.UnitId=long.Parse(row["UnitId"].ToString());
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
        if(row["PurcPrice"]!=null && row["PurcPrice"].ToString()!="")
        {
          // Both ToString and decimal.Parse use the current culture, so the text round-trips
          // within one culture; for example 12.5 comes back as 12.5.
          model.PurcPrice=decimal.Parse(row["PurcPrice"].ToString());
        }
        if(row["SalePrice"]!=null && row["SalePrice"].ToString()!="")
        {
          model.SalePrice=decimal.Parse(row["SalePrice"].ToString());
        }
        if(row["VipPrice"]!=null && row["VipPrice"].ToString()!="")
        {
          model.VipPrice=decimal.Parse(row["VipPrice"].ToString());
        }
        if(row["VipPrice2"]!=null && row["VipPrice2"].ToString()!="")
        {
          model.VipPrice2=decimal.Parse(row["VipPrice2"].ToString());
        }
        if(row["VipPrice3"]!=null && row["VipPrice3"].ToString()!="")
        {
          model.VipPrice3=decimal.Parse(row["VipPrice3"].ToString());
        }
        if(row["VipPrice4"]!=null && row["VipPrice4"].ToString()!="")
        {
          model.VipPrice4=decimal.Parse(row["VipPrice4"].ToString());
        }
        if(row["VipPrice5"]!=null && row["VipPrice5"].ToString()!="")
        {
          model.VipPrice5=decimal.Parse(row["VipPrice5"].ToString());
        }
        if(row["MinPrice"]!=null && row["MinPrice"].ToString()!="")
        {
          model.MinPrice=decimal.Parse(row["MinPrice"].ToString());
        }
        if(row["IsDiscount"]!=null)
        {
          model.IsDiscount=row["IsDiscount"].ToString();
        }
        if(row["ItemType"]!=null)
        {
          model.ItemType=row["ItemType"].ToString();
        }
        if(row["PackFactor"]!=null && row["PackFactor"].ToString()!="")
        {
          model.PackFactor=decimal.Parse(row["PackFactor"].ToString());
        }
        if(row["DeductType"]!=null)
        {
          model.DeductType=row["DeductType"].ToString();
        }
        if(row["DeductValue"]!=null && row["DeductValue"].ToString()!="")
        {
          model.DeductValue=decimal.Parse(row["DeductValue"].ToString());
        }
        if(row["IsStock"]!=null)
        {
          model.IsStock=row["IsStock"].ToString();
        }
        if(row["ValidityDays"]!=null && row["ValidityDays"].ToString()!="")
        {
          // ValidityDays and ScoreValue are parsed as int; a NULL leaves the model's own default
          // in place.
          model.ValidityDays=int.Parse(row["ValidityDays"].ToString());
        }
        if(row["Status"]!=null)
        {
          model.Status=row["Status"].ToString();
        }
        if(row["IsSerialNo"]!=null)
        {
          model.IsSerialNo=row["IsSerialNo"].ToString();
        }
        if(row["IsColorSize"]!=null)
        {
          model.IsColorSize=row["IsColorSize"].ToString();
        }
        if(row["Description"]!=null)
        {
          model.Description=row["Description"].ToString();
        }
        if(row["FirstWord"]!=null)
        {
          model.FirstWord=row["FirstWord"].ToString();
        }
        if(row["MeasureFlag"]!=null)
        {
          model.MeasureFlag=row["MeasureFlag"].ToString();
        }
        if(row["ImagePath"]!=null)
        {
          model.ImagePath=row["ImagePath"].ToString();
        }
        if(row["ProductionDate"]!=null && row["ProductionDate"].ToString()!="")
        {
          // DateTime.Parse reads the culture-dependent text produced by ToString; a NULL date is
          // skipped and keeps the model's default.
          model.ProductionDate=DateTime.Parse(row["ProductionDate"].ToString());
        }
        if(row["IsScore"]!=null)
        {
          model.IsScore=row["IsScore"].ToString();
        }
        if(row["ScoreValue"]!=null && row["ScoreValue"].ToString()!="")
        {
          model.ScoreValue=int.Parse(row["ScoreValue"].ToString());
        }
        if(row["goods_sku_code"]!=null)
        {
          model.goods_sku_code=row["goods_sku_code"].ToString();
        }
      }
      // Numeric and date fields whose columns were NULL keep whatever default the model assigns,
      // so callers cannot tell a stored 0 apart from NULL.
      return model;
    }

    /// <summary>
    /// 获得数据列表
    /// </summary>
    public DataSet GetList(string strWhere)
    {
      // strWhere is appended after where as raw SQL, for example "CategoryId=5 and Status='1'"; a
      // blank or whitespace-only string returns every row, and a null one throws
      // NullReferenceException on Trim.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,Code,Name,ShortName,Mnemonic,Specification,UnitId,UnitName,CategoryId,BrandId,PurcPrice,SalePrice,VipPrice,VipPrice2,VipPrice3,VipPrice4,VipPrice5,MinPrice,IsDiscount,ItemType,PackFactor,DeductType,DeductValue,IsStock,ValidityDays,Status,IsSerialNo,IsColorSize,Description,FirstWord,MeasureFlag,ImagePath,ProductionDate,IsScore,ScoreValue,goods_sku_code ");
      strSql.Append(" FROM Items ");
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      // Runs without parameters, because any filter values are already written into the text.
      return DbHelperSQLite.Query(strSql.ToString());
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public DataSet GetOnlyOneGoods(string strWhere)
    {
      StringBuilder strSql=new StringBuilder();
      // Left-joins each item to its ItemPrice rows on goods_id, groups by Id and keeps only groups
      // with exactly one joined row; an item matched by two ItemPrice rows forms a group of 2 and
      // is left out, and select * returns columns from both tables.
      strSql.Append("select * from(select * FROM Items LEFT JOIN ItemPrice on Items.Id == ItemPrice.goods_id GROUP BY Id HAVING count(Id) == 1) ");
      if(strWhere.Trim()!="")
      {
        // The filter applies to the outer query over the grouped subquery result, so it names
        // columns as they appear in that result.
        strSql.Append(" where "+strWhere);
      }
      return DbHelperSQLite.Query(strSql.ToString());
    }

    /// <summary>
    /// 获取记录总数
    /// </summary>
    public int GetRecordCount(string strWhere)
    {
      // Follows the same raw where-fragment rules as GetList, including the throw on a null
      // strWhere.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select count(1) FROM Items ");
      if(strWhere.Trim()!="")
      {
        strSql.Append(" where "+strWhere);
      }
      object obj = DbHelperSQLite.GetSingle(strSql.ToString());
      // A null scalar maps to 0, so callers always get a count and never null.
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
    /// 分页获取数据列表
    /// </summary>
    public DataSet GetListByPage(string categoryId, string orderby, int size,int index)
    {
      StringBuilder strSql = new StringBuilder();
      SQLiteParameter[] parameters = {};

      //根据类别获取该类别下商品
      strSql.Append(" select * from Items ");

      // A blank or "0" categoryId means no category filter; any other value is bound as a
      // parameter, so "5" gives where CategoryId = @CategoryId with the value "5".
      if (!string.IsNullOrEmpty(categoryId.Trim()) && categoryId.Trim() !="0" )
      {
        strSql.Append(" WHERE CategoryId = @CategoryId");
        // Replaces the empty array, so the Query call below carries a parameter only when the
        // filter text that uses it was appended.
        parameters = new SQLiteParameter[] { new SQLiteParameter("@CategoryId", categoryId) };
      }
      // orderby is raw SQL placed after order by, for example "SalePrice desc"; a blank value
      // falls back to the highest Id first.
      if (!string.IsNullOrEmpty(orderby.Trim()))
      {
        strSql.Append(" order by " + orderby);
      }
      else
      {
        strSql.Append(" order by Id desc ");
      }

      // index is a zero-based page number, and SQLite evaluates the offset as size*index; size 20
      // with index 2 gives limit 20 offset 40, which is rows 41 to 60, while index 0 gives the
      // first page.
      strSql.AppendFormat(" limit {0} offset {0}*{1} ", size, index);
      return DbHelperSQLite.Query(strSql.ToString(), parameters);
    }
    /// <summary>
    /// 分页获取数据列表
    /// </summary>
    public DataSet GetListOtherGoods(string categoryId, string orderby, int size, int index)
    {
      StringBuilder strSql = new StringBuilder();
      SQLiteParameter[] parameters = {};
      //根据类别获取该类别下商品
      strSql.Append(" select * from Items ");

      // Same paging and ordering as GetListByPage, but only a blank categoryId drops the filter;
      // "0" here filters for CategoryId equal to "0" instead of returning all items.
      if (!string.IsNullOrEmpty(categoryId.Trim()) )
      {
        strSql.Append(" WHERE CategoryId = @CategoryId");
        parameters = new SQLiteParameter[] { new SQLiteParameter("@CategoryId", categoryId) };
      }
      if (!string.IsNullOrEmpty(orderby.Trim()))
      {
        strSql.Append(" order by " + orderby);
      }
      else
      {
        strSql.Append(" order by Id desc ");
      }

      // Same offset rule as above: size 10 with index 3 skips 30 rows and returns the next 10.
      strSql.AppendFormat(" limit {0} offset {0}*{1} ", size, index);
      return DbHelperSQLite.Query(strSql.ToString(), parameters);
    }
    /// <summary>
    /// 分页获取数据列表
    /// </summary>
    public DataSet GetListByTxt(string mnemonic, string orderby, int size, int index)
    {
      StringBuilder strSql = new StringBuilder();
      SQLiteParameter[] parameters = {};
      //根据助记码查询商品
      strSql.Append("select Id,TenantId,Code,Name,ShortName,Mnemonic,Specification,UnitId,UnitName,CategoryId,BrandId,PurcPrice,SalePrice,VipPrice,VipPrice2,VipPrice3,VipPrice4,VipPrice5,MinPrice,IsDiscount,ItemType,PackFactor,DeductType,DeductValue,IsStock,ValidityDays,Status,IsSerialNo,IsColorSize,Description,FirstWord,MeasureFlag,ImagePath,ProductionDate,IsScore,ScoreValue,goods_sku_code  from Items ");

      // A blank or "0" mnemonic returns all items; otherwise the untrimmed input is wrapped in %
      // signs, so "ab" matches any Mnemonic that contains ab, and leading or trailing spaces in
      // the input become part of the pattern.
      if (!string.IsNullOrEmpty(mnemonic.Trim()) && mnemonic.Trim() != "0")
      {
        // SQLite's LIKE ignores case for ASCII letters by default, so searching "AB" also finds
        // "ab".
        strSql.Append("WHERE Mnemonic like @Mnemonic ");
        parameters = new SQLiteParameter[] { new SQLiteParameter("@Mnemonic", "%" + mnemonic + "%") };
      }
      if (!string.IsNullOrEmpty(orderby.Trim()))
      {
        strSql.Append(" order by " + orderby);
      }
      else
      {
        strSql.Append(" order by Id desc ");
      }

      // Uses the same zero-based page rule as GetListByPage, with the offset computed as
      // size*index.
      strSql.AppendFormat(" limit {0} offset {0}*{1} ", size, index);
      return DbHelperSQLite.Query(strSql.ToString(), parameters);
    }
    /// <summary>
    /// 按商品编码或商品条码得到一个对象实体
    /// </summary>
    public VelnoFen.Model.Items GetModelByCode(string Code)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select Id,TenantId,Code,Name,ShortName,Mnemonic,Specification,UnitId,UnitName,CategoryId,BrandId,PurcPrice,SalePrice,VipPrice,VipPrice2,VipPrice3,VipPrice4,VipPrice5,MinPrice,IsDiscount,ItemType,PackFactor,DeductType,DeductValue,IsStock,ValidityDays,Status,IsSerialNo,IsColorSize,Description,FirstWord,MeasureFlag,ImagePath,ProductionDate,IsScore,ScoreValue,goods_sku_code from Items ");
      // One parameter is matched against both Code and goods_sku_code; limit 1 without order by
      // means that when several rows match, SQLite decides which one comes back.
      strSql.Append(" where Code=@Code or goods_sku_code=@Code limit 1 ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@Code", DbType.String,32)			};
      parameters[0].Value = Code;

      DataSet ds=DbHelperSQLite.Query(strSql.ToString(),parameters);
      // No match returns null; a found row goes through DataRowToModel, which reads every column
      // selected above.
      if(ds.Tables[0].Rows.Count>0)
      {
        return DataRowToModel(ds.Tables[0].Rows[0]);
      }
      else
      {
        return null;
      }
    }
    #endregion  扩展方法
  }
}
