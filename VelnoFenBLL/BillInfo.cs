/*
 * Business layer for sale bills that forwards each call to one DAL.BillInfo instance. GetModelList
 * runs the DAL query with a where fragment and turns the rows of the first table into models.
 * AddFiled and AddFiledOrder upgrade the table schema, so they belong at startup before other
 * reads or writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 销售单
  /// </summary>
  public class BillInfo
  {
    /// <summary>
    /// Each BLL object creates its own DAL object and uses it for every call.
    /// </summary>
    private readonly VelnoFen.DAL.BillInfo dal=new VelnoFen.DAL.BillInfo();
    public BillInfo()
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
    public void AddFiledOrder()
    {
      dal.AddFiledOrder();
    }
    /// <summary>
    /// 得到最大ID
    /// </summary>
    public int GetMaxID()
    {
      return dal.GetMaxID();
    }
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public int Add(VelnoFen.Model.BillInfo model)
    {
      return dal.Add(model);
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.BillInfo model)
    {
      return dal.Update(model);
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.BillInfo GetModel(int Id)
    {
      return dal.GetModel(Id);
    }
    /// <summary>
    /// 按单号得到一个对象实体
    /// </summary>
    public VelnoFen.Model.BillInfo GetModel(string BillNo)
    {
      // Looks a bill up by its bill number string rather than by the integer id used by the other
      // overload.
      return dal.GetModel(BillNo);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.BillInfo> GetModelList(string strWhere)
    {
      DataSet ds = dal.GetList(strWhere);
      // Only Tables[0] is read; strWhere goes to the DAL unchanged.
      return DataTableToList(ds.Tables[0]);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    private List<VelnoFen.Model.BillInfo> DataTableToList(DataTable dt)
    {
      List<VelnoFen.Model.BillInfo> modelList = new List<VelnoFen.Model.BillInfo>();
      int rowsCount = dt.Rows.Count;
      // An empty table yields an empty list, never null.
      if (rowsCount > 0)
      {
        VelnoFen.Model.BillInfo model;
        for (int n = 0; n < rowsCount; n++)
        {
          model = dal.DataRowToModel(dt.Rows[n]);
          // Rows the DAL cannot map come back as null and are skipped, so the list can be shorter
          // than the row count.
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
