/*
 * Adds payment flow rows and lists them through a VelnoFen.DAL.OffPayFlows instance. GetModelList
 * takes the DAL's DataSet and reads only its first table. It converts each row with the DAL's
 * DataRowToModel and drops any null result.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 支付流水
  /// </summary>
  public class OffPayFlows
  {
    private readonly VelnoFen.DAL.OffPayFlows dal=new VelnoFen.DAL.OffPayFlows();
    public OffPayFlows()
    {}
    #region  BasicMethod
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.OffPayFlows model)
    {
      return dal.Add(model);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.OffPayFlows> GetModelList(string strWhere)
    {
      // ds.Tables[0] needs the DAL to return at least one table; a table with no rows yields an
      // empty list, not null.
      DataSet ds = dal.GetList(strWhere);
      return DataTableToList(ds.Tables[0]);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    private List<VelnoFen.Model.OffPayFlows> DataTableToList(DataTable dt)
    {
      List<VelnoFen.Model.OffPayFlows> modelList = new List<VelnoFen.Model.OffPayFlows>();
      int rowsCount = dt.Rows.Count;
      if (rowsCount > 0)
      {
        VelnoFen.Model.OffPayFlows model;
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
