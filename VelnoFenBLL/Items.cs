/*
 * Forwards product operations to a VelnoFen.DAL.Items instance kept for the life of the object,
 * and adds no logic except DataTableToList. Batch inserts take two steps. Each AddSqlSortedList
 * call adds one model's insert to a SortedList that the caller holds, and AddSqlTran then runs the
 * filled list. DataTableToList maps any DataTable, such as the first table from GetListByPage,
 * through the DAL's DataRowToModel and keeps only non-null models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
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
      return dal.AddSqlSortedList(sortedlist, model);
    }
    /// <summary>
    /// 交易执行批量添加
    /// </summary>
    public void AddSqlTran(SortedList sortedlist)
    {
      dal.AddSqlTran(sortedlist);
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.Items GetModel(long Id)
    {
      return dal.GetModel(Id);
    }
    /// <summary>
    /// 按商品编码或商品条码得到一个对象实体
    /// </summary>
    public VelnoFen.Model.Items GetModelByCode(string Code)
    {
      return dal.GetModelByCode(Code);
    }
    /// <summary>
    /// 分页获取数据列表
    /// </summary>
    public DataSet GetListByPage(string categoryId, string orderby, int size, int index)
    {
      // categoryId, orderby, size and index reach the DAL unchanged, and the DAL decides which
      // rows a page holds.
      return dal.GetListByPage(categoryId, orderby, size, index);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.Items> DataTableToList(DataTable dt)
    {
      List<VelnoFen.Model.Items> modelList = new List<VelnoFen.Model.Items>();
      int rowsCount = dt.Rows.Count;
      // A table with no rows skips the loop, so the result is an empty list, not null.
      if (rowsCount > 0)
      {
        VelnoFen.Model.Items model;
        for (int n = 0; n < rowsCount; n++)
        {
          model = dal.DataRowToModel(dt.Rows[n]);
          if (model != null)
          {
            modelList.Add(model);
          }
        }
      }
      return modelList;
    }
    #endregion  BasicMethod
  }
}
