/*
 * Handles sale flow rows through a VelnoFen.DAL.SaleFlows instance. AddFiled and AddFiledorder are
 * two separate schema upgrade steps, both marked for startup. Writes go through Add and
 * DeleteWhere. Reads come either raw, as GetList's DataSet, GetRecordCount's number and
 * GetTopList's hot-selling list, or typed through GetModelList. GetModelList maps the first table
 * of GetList's result through the DAL's DataRowToModel and drops null models.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 销售流水
  /// </summary>
  public class SaleFlows
  {
    private readonly VelnoFen.DAL.SaleFlows dal=new VelnoFen.DAL.SaleFlows();
    public SaleFlows()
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
    public void AddFiledorder()
    {
      dal.AddFiledorder();
    }
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.SaleFlows model)
    {
      return dal.Add(model);
    }
    /// <summary>
    /// 按条件删除数据
    /// </summary>
    public bool DeleteWhere(string strWhere)
    {
      // strWhere reaches the DAL unchanged, and the DAL decides how it is applied.
      return dal.DeleteWhere(strWhere);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public DataSet GetList(string strWhere)
    {
      return dal.GetList(strWhere);
    }
    /// <summary>
    /// 获取记录总数
    /// </summary>
    public int GetRecordCount(string strWhere)
    {
      return dal.GetRecordCount(strWhere);
    }
    /// <summary>
    /// 获得热销商品列表
    /// </summary>
    public DataSet GetTopList()
    {
      return dal.GetTopList();
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.SaleFlows> GetModelList(string strWhere)
    {
      // Runs the same DAL query as GetList, so GetModelList(s) holds one model per row of
      // GetList(s).Tables[0], minus any null models.
      DataSet ds = dal.GetList(strWhere);
      return DataTableToList(ds.Tables[0]);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    private List<VelnoFen.Model.SaleFlows> DataTableToList(DataTable dt)
    {
      List<VelnoFen.Model.SaleFlows> modelList = new List<VelnoFen.Model.SaleFlows>();
      int rowsCount = dt.Rows.Count;
      if (rowsCount > 0)
      {
        VelnoFen.Model.SaleFlows model;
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
