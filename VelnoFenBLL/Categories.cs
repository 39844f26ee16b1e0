/*
 * Business layer for goods categories that forwards to one DAL.Categories instance. It supports
 * single deletes, a full wipe, and a batch insert. The batch insert is built by repeated
 * AddSqlSortedList calls and then run once with AddSqlTran. GetModelList maps the first result
 * table into models and skips rows that fail to map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 商品分类
  /// </summary>
  public class Categories
  {
    private readonly VelnoFen.DAL.Categories dal=new VelnoFen.DAL.Categories();
    public Categories()
    {}
    #region  BasicMethod
    /// <summary>
    /// 是否存在该记录
    /// </summary>
    public bool Exists(long Id)
    {
      return dal.Exists(Id);
    }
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
    public SortedList AddSqlSortedList(SortedList sortedlist, VelnoFen.Model.Categories model)
    {
      // Adds this model's insert to the given list and returns that list, so calls can be chained
      // for every category before AddSqlTran.
      return dal.AddSqlSortedList(sortedlist, model);
    }
    /// <summary>
    /// 交易执行批量添加
    /// </summary>
    public void AddSqlTran(SortedList sortedlist)
    {
      // Executes all statements collected in the list; call it once, after every category has been
      // added.
      dal.AddSqlTran(sortedlist);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.Categories> GetModelList(string strWhere)
    {
      DataSet ds = dal.GetList(strWhere);
      // Only the first table of the result is converted; strWhere is passed through as-is.
      return DataTableToList(ds.Tables[0]);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    private List<VelnoFen.Model.Categories> DataTableToList(DataTable dt)
    {
      List<VelnoFen.Model.Categories> modelList = new List<VelnoFen.Model.Categories>();
      int rowsCount = dt.Rows.Count;
      if (rowsCount > 0)
      {
        VelnoFen.Model.Categories model;
        for (int n = 0; n < rowsCount; n++)
        {
          model = dal.DataRowToModel(dt.Rows[n]);
          // A null model from a row is left out, and no rows gives an empty list.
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
