using System;
using System.Collections;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 商品资料
  /// </summary>
  public class Items
  {
    private readonly VelnoFen.DAL.Items dal=new VelnoFen.DAL.Items();
    public Items()
    {}
    #region  BasicMethod
    /// <summary>
    /// 删除一条数据
    /// </summary>
    public bool Delete(long Id)
    {
      return dal.Delete(Id);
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
    public SortedList AddSqlSortedList(SortedList sortedlist, VelnoFen.Model.Items model)
    {
      return dal.AddSqlAddSqlSortedList(sortedlist, model);
    }
    /// <summary>
    /// 交易执行批量添加
    /// </summary>
    public void AddSqlTran(SortedList sortedlist)
    {
      dal.AddSqlTran(sortedlist);
    }
    #endregion  BasicMethod
  }
}
