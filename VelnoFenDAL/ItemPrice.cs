/*
 * Stores and reads price rows for the sale units of goods in the SQLite table ItemPrice, using the
 * shared DbHelperSQLite helper. Inserts do not run at once: AddSqlSortedList queues an insert
 * statement and its parameters in a SortedList, and AddSqlTran later passes the whole list to
 * DbHelperSQLite.ExecuteSqlTran. Reads go through GetModel (by seller, goods and sale unit) or
 * GetModelBySku (by sku_code, limited to goods present in Items). Both map the first returned row
 * with DataRowToModel. The insert and select statements name the sku_code and is_weight columns,
 * so those columns must exist, for example through AddFiled and AddFiledWeight, before the
 * statements can run against a database.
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
  /// 数据访问类:商品价格
  /// </summary>
  public class ItemPrice
  {
    public ItemPrice()
    {}
    #region  基本方法
    /// <summary>
    /// 升级表结构: adds sku_code where missing
    /// </summary>
    public void AddFiled()
    {
      // The column definition gives sku_code a default of '0', which existing rows also receive.
      SchemaHelper.AddColumn("ItemPrice", "sku_code", "varchar(32) default '0'");
    }
    /// <summary>
    /// 升级表结构: adds is_weight where missing
    /// </summary>
    public void AddFiledWeight()
    {
      // Uses the same pattern for is_weight, which is also stored as text with a default of '0'.
      SchemaHelper.AddColumn("ItemPrice", "is_weight", "varchar(8) default '0'");
    }
    /// <summary>
    /// 增加一条数据(加入批量事务列表)
    /// </summary>
    public SortedList AddSqlSortedList(SortedList sortedlist, VelnoFen.Model.ItemPrice model)
    {
      // Builds one parameterised insert covering all thirteen columns, and the statement text is
      // identical on every call.
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into ItemPrice(");
      strSql.Append("seller_id,goods_id,sale_unit_id,sale_unit_name,cost_price,sale_price,vip_price,description,sale_unit_type,sale_unit_number,basic_unit_id,sku_code,is_weight)");
      strSql.Append(" values (");
      strSql.Append("@seller_id,@goods_id,@sale_unit_id,@sale_unit_name,@cost_price,@sale_price,@vip_price,@description,@sale_unit_type,@sale_unit_number,@basic_unit_id,@sku_code,@is_weight)");
      // The Value assignments below index this array by position, so the order here must match
      // them; for example, parameters[11] is @sku_code.
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@seller_id", DbType.Int64,8),
					new SQLiteParameter("@goods_id", DbType.Int32,4),
					new SQLiteParameter("@sale_unit_id", DbType.Int32,4),
					new SQLiteParameter("@sale_unit_name", DbType.String,32),
					new SQLiteParameter("@cost_price", DbType.Decimal,8),
					new SQLiteParameter("@sale_price", DbType.Decimal,8),
					new SQLiteParameter("@vip_price", DbType.Decimal,8),
					new SQLiteParameter("@description", DbType.String,512),
					new SQLiteParameter("@sale_unit_type", DbType.Int32,4),
					new SQLiteParameter("@sale_unit_number", DbType.Int32,4),
					new SQLiteParameter("@basic_unit_id", DbType.Int32,4),
					new SQLiteParameter("@sku_code", DbType.String,32),
					new SQLiteParameter("@is_weight", DbType.String,8)};
      parameters[0].Value = model.seller_id;
      parameters[1].Value = model.goods_id;
      parameters[2].Value = model.sale_unit_id;
      parameters[3].Value = model.sale_unit_name;
      parameters[4].Value = model.cost_price;
      parameters[5].Value = model.sale_price;
      parameters[6].Value = model.vip_price;
      parameters[7].Value = model.description;
      parameters[8].Value = model.sale_unit_type;
      parameters[9].Value = model.sale_unit_number;
      parameters[10].Value = model.basic_unit_id;
      parameters[11].Value = model.sku_code;
      parameters[12].Value = model.is_weight;

      // The SQL text is the key, so SortedList.Add throws ArgumentException if the list already
      // holds this same insert text. A list can therefore carry only one insert from this method,
      // alongside statements with other text.
      sortedlist.Add(strSql.ToString(), parameters);

      // Returns the same list it received, so the caller can keep adding statements to it before
      // passing it to AddSqlTran.
      return sortedlist;
    }
    /// <summary>
    /// 交易执行批量添加
    /// </summary>
    public void AddSqlTran(SortedList sortedlist)
    {
      // Runs every statement queued in the list through ExecuteSqlTran, which decides what happens
      // to the queued rows when one statement fails.
      DbHelperSQLite.ExecuteSqlTran(sortedlist);
    }
    /// <summary>
    /// 删除一条数据
    /// </summary>
    public bool Delete(long seller_id, int goods_id)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("delete from ItemPrice ");
      // The filter has no sale_unit_id, so it removes the price rows of every sale unit of the
      // goods for that seller together.
      strSql.Append(" where seller_id=@seller_id and goods_id=@goods_id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@seller_id", DbType.Int64,8),
					new SQLiteParameter("@goods_id", DbType.Int32,4)};
      parameters[0].Value = seller_id;
      parameters[1].Value = goods_id;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns true when at least one row was removed and false when nothing matched.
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
      strSql.Append("delete from ItemPrice ");
      // The parameter array is empty because the statement has no placeholders.
      SQLiteParameter[] parameters = {};

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns false on an already empty table because no rows were affected, so false does not
      // mean the call failed.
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
    public VelnoFen.Model.ItemPrice GetModel(long seller_id, int goods_id, int sale_unit_id)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select seller_id,goods_id,sale_unit_id,sale_unit_name,cost_price,sale_price,vip_price,description,sale_unit_type,sale_unit_number,basic_unit_id,sku_code,is_weight from ItemPrice ");
      // The three values together pick one price row; if several rows match, only the first one
      // returned is mapped.
      strSql.Append(" where seller_id=@seller_id and goods_id=@goods_id and sale_unit_id=@sale_unit_id ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@seller_id", DbType.Int64,8),
					new SQLiteParameter("@goods_id", DbType.Int32,4),
					new SQLiteParameter("@sale_unit_id", DbType.Int32,4)};
      parameters[0].Value = seller_id;
      parameters[1].Value = goods_id;
      parameters[2].Value = sale_unit_id;

      DataSet ds=DbHelperSQLite.Query(strSql.ToString(),parameters);
      // Returns null, not an empty model, when no row matches.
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
    /// 按单位条码得到一个对象实体(只取商品资料中存在的商品)
    /// </summary>
    public VelnoFen.Model.ItemPrice GetModelBySku(string sku_code)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select ItemPrice.seller_id,ItemPrice.goods_id,ItemPrice.sale_unit_id,ItemPrice.sale_unit_name,ItemPrice.cost_price,ItemPrice.sale_price,ItemPrice.vip_price,ItemPrice.description,ItemPrice.sale_unit_type,ItemPrice.sale_unit_number,ItemPrice.basic_unit_id,ItemPrice.sku_code,ItemPrice.is_weight from ItemPrice ");
      // The inner join drops price rows whose goods_id has no Items row. Because limit 1 has no
      // order by, which of several rows sharing the sku_code comes back is not fixed.
      strSql.Append(" inner join Items on Items.Id=ItemPrice.goods_id where ItemPrice.sku_code=@sku_code limit 1 ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@sku_code", DbType.String,32)};
      parameters[0].Value = sku_code;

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
    public VelnoFen.Model.ItemPrice DataRowToModel(DataRow row)
    {
      VelnoFen.Model.ItemPrice model=new VelnoFen.Model.ItemPrice();
      // A null row yields a model with every property left at its default.
      if (row != null)
      {
        // A NULL column comes back as DBNull, whose ToString is "". Numeric columns holding NULL
        // are therefore skipped and keep the model default instead of failing in Parse.
        if(row["seller_id"]!=null && row["seller_id"].ToString()!="")
        {
          model.seller_id=long.Parse(row["seller_id"].ToString());
        }
        if(row["goods_id"]!=null && row["goods_id"].ToString()!="")
        {
          model.goods_id=int.Parse(row["goods_id"].ToString());
        }
        if(row["sale_unit_id"]!=null && row["sale_unit_id"].ToString()!="")
        {
          model.sale_unit_id=int.Parse(row["sale_unit_id"].ToString());
        }
        // String columns are only checked for null. A NULL value arrives as DBNull, so the
        // property becomes "" rather than null.
        if(row["sale_unit_name"]!=null)
        {
          model.sale_unit_name=row["sale_unit_name"].ToString();
        }
        if(row["cost_price"]!=null && row["cost_price"].ToString()!="")
        {
          // decimal.Parse uses the current culture, so the text form of the stored value must
          // parse under that culture.
          model.cost_price=decimal.Parse(row["cost_price"].ToString());
        }
        if(row["sale_price"]!=null && row["sale_price"].ToString()!="")
        {
          model.sale_price=decimal.Parse(row["sale_price"].ToString());
        }
        if(row["vip_price"]!=null && row["vip_price"].ToString()!="")
        {
          model.vip_price=decimal.Parse(row["vip_price"].ToString());
        }
        if(row["description"]!=null)
        {
          model.description=row["description"].ToString();
        }
        if(row["sale_unit_type"]!=null && row["sale_unit_type"].ToString()!="")
        {
          model.sale_unit_type=int.Parse(row["sale_unit_type"].ToString());
        }
        if(row["sale_unit_number"]!=null && row["sale_unit_number"].ToString()!="")
        {
          model.sale_unit_number=int.Parse(row["sale_unit_number"].ToString());
        }
        if(row["basic_unit_id"]!=null && row["basic_unit_id"].ToString()!="")
        {
          model.basic_unit_id=int.Parse(row["basic_unit_id"].ToString());
        }
        if(row["sku_code"]!=null)
        {
          model.sku_code=row["sku_code"].ToString();
        }
        if(row["is_weight"]!=null)
        {
          model.is_weight=row["is_weight"].ToString();
        }
      }
      return model;
    }
    #endregion  基本方法
  }
}
