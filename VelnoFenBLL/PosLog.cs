/*
 * Records operation log entries through a VelnoFen.DAL.PosLog instance. Add and Update pass a
 * model on and return the DAL's bool. GetModelList turns the first table of the DAL's GetList
 * result into models through the DAL's DataRowToModel and omits nulls.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 操作日志
  /// </summary>
  public class PosLog
  {
    private readonly VelnoFen.DAL.PosLog dal=new VelnoFen.DAL.PosLog();
    public PosLog()
    {}
    #region  BasicMethod
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.PosLog model)
    {
      return dal.Add(model);
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.PosLog model)
    {
      return dal.Update(model);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.PosLog> GetModelList(string strWhere)
    {
      DataSet ds = dal.GetList(strWhere);
      return DataTableToList(ds.Tables[0]);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    private List<VelnoFen.Model.PosLog> DataTableToList(DataTable dt)
    {
      List<VelnoFen.Model.PosLog> modelList = new List<VelnoFen.Model.PosLog>();
      int rowsCount = dt.Rows.Count;
      // A table with zero rows skips the loop and returns the empty list.
      if (rowsCount > 0)
      {
        VelnoFen.Model.PosLog model;
        for (int n = 0; n < rowsCount; n++)
        {
          // Rows are read by index from 0 upward, so the list keeps the order in which the DAL's
          // query returned them.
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
