/*
 * Business layer for per-unit goods prices that forwards to one DAL.ItemPrice instance. Prices are
 * found either by seller, goods and sale unit, or by a unit's sku code. Writes use the same
 * collect-then-run batch as categories. AddFiled and AddFiledWeight upgrade the schema at startup.
 */
using System;
using System.Collections;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 商品价格
  /// </summary>
  public class ItemPrice
  {
    private readonly VelnoFen.DAL.ItemPrice dal=new VelnoFen.DAL.ItemPrice();
    public ItemPrice()
    {}
    #region  BasicMethod
    /// <summary>
    /// 升级表结构(启动时调用)
    /// </summary>
    public void AddFiled()
    {
      dal.AddFiled();
    }
    /// <summary>
    /// 升级表结构(启动时调用)
    /// </summary>
    public void AddFiledWeight()
    {
      dal.AddFiledWeight();
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.ItemPrice GetModel(long seller_id, int goods_id, int sale_unit_id)
    {
      // All three keys identify one price row, since one goods can have several sale units.
      return dal.GetModel(seller_id, goods_id, sale_unit_id);
    }
    /// <summary>
    /// 按单位条码得到一个对象实体
    /// </summary>
    public VelnoFen.Model.ItemPrice GetModelBySku(string sku_code)
    {
      // Finds the unit whose sku code matches a scanned barcode, without needing the goods id.
      return dal.GetModelBySku(sku_code);
    }
    /// <summary>
    /// 删除一个商品的全部单位
    /// </summary>
    public bool Delete(long seller_id, int goods_id)
    {
      // Removes every unit row of the goods for this seller, not just one unit.
      return dal.Delete(seller_id, goods_id);
    }
    /// <summary>
    /// 删除全部数据
    /// </summary>
    public bool DeleteAll()
    {
      return dal.DeleteAll();
    }
    /// <summary>
    /// 增加一条数据到批量列表
    /// </summary>
    public SortedList AddSqlSortedList(SortedList sortedlist, VelnoFen.Model.ItemPrice model)
    {
      // Queues one price row's insert in the list and returns the list for the next call.
      return dal.AddSqlSortedList(sortedlist, model);
    }
    /// <summary>
    /// 交易执行批量添加
    /// </summary>
    public void AddSqlTran(SortedList sortedlist)
    {
      // Runs the queued inserts together once the list is complete.
      dal.AddSqlTran(sortedlist);
    }
    #endregion  BasicMethod
  }
}
