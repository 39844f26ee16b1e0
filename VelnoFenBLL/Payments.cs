/*
 * Manages payment method records through a VelnoFen.DAL.Payments instance. AddFiled upgrades the
 * table, Add and DeleteAllPayments write, and GetModelList reads. GetModelList reads the first
 * table of the DAL's GetList result and maps each row through the DAL's DataRowToModel, leaving
 * out null models, so an empty result gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 付款方式
  /// </summary>
  public class Payments
  {
    private readonly VelnoFen.DAL.Payments dal=new VelnoFen.DAL.Payments();
    public Payments()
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
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.Payments model)
    {
      return dal.Add(model);
    }
    /// <summary>
    /// 删除全部数据
    /// </summary>
    public bool DeleteAllPayments()
    {
      // Returns the DAL's bool unchanged; what false means is decided by the DAL.
      return dal.DeleteAllPayments();
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.Payments> GetModelList(string strWhere)
    {
      DataSet ds = dal.GetList(strWhere);
      return DataTableToList(ds.Tables[0]);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    private List<VelnoFen.Model.Payments> DataTableToList(DataTable dt)
    {
      List<VelnoFen.Model.Payments> modelList = new List<VelnoFen.Model.Payments>();
      int rowsCount = dt.Rows.Count;
      if (rowsCount > 0)
      {
        VelnoFen.Model.Payments model;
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
