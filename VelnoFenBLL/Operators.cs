/*
 * Wraps a VelnoFen.DAL.Operators instance for operator records: schema upgrade, existence and
 * manager checks, add, update, delete, single and list reads, and counts. Every method passes its
 * arguments to the DAL unchanged and returns its result. Only GetModelList does work here: it
 * takes the first table of the DAL's GetList result and turns each row into a model through the
 * DAL's DataRowToModel, skipping nulls. AddFiled is marked for startup, ahead of the other calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 收银员
  /// </summary>
  public class Operators
  {
    private readonly VelnoFen.DAL.Operators dal=new VelnoFen.DAL.Operators();
    public Operators()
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
    /// 是否存在该记录
    /// </summary>
    public bool Exists(long Id)
    {
      return dal.Exists(Id);
    }
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.Operators model)
    {
      return dal.Add(model);
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.Operators model)
    {
      return dal.Update(model);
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
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.Operators GetModel(long Id)
    {
      return dal.GetModel(Id);
    }
    /// <summary>
    /// 是否有此店长
    /// </summary>
    public bool ExistsManager(string Code, string Password, long TenantId)
    {
      // Code, Password and TenantId go to the DAL as given, and the matching rule lives there.
      return dal.ExistsManager(Code, Password, TenantId);
    }
    /// <summary>
    /// 获取记录总数
    /// </summary>
    public int GetRecordCount(string strWhere)
    {
      return dal.GetRecordCount(strWhere);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    public List<VelnoFen.Model.Operators> GetModelList(string strWhere)
    {
      // Only the first table of the DataSet is read, so the DAL must return at least one table.
      DataSet ds = dal.GetList(strWhere);
      return DataTableToList(ds.Tables[0]);
    }
    /// <summary>
    /// 获得数据列表
    /// </summary>
    private List<VelnoFen.Model.Operators> DataTableToList(DataTable dt)
    {
      // Zero rows skip the loop and return an empty list, never null.
      List<VelnoFen.Model.Operators> modelList = new List<VelnoFen.Model.Operators>();
      int rowsCount = dt.Rows.Count;
      if (rowsCount > 0)
      {
        VelnoFen.Model.Operators model;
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
