using System;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 系统参数
  /// </summary>
  public class SysParms
  {
    private readonly VelnoFen.DAL.SysParms dal=new VelnoFen.DAL.SysParms();
    public SysParms()
    {}
    #region  BasicMethod
    /// <summary>
    /// 得到一个对象实体 (null when the key is missing)
    /// </summary>
    public VelnoFen.Model.SysParms GetModel(string KeyId)
    {
      return dal.GetModel(KeyId);
    }
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.SysParms model)
    {
      return dal.Add(model);
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.SysParms model)
    {
      return dal.Update(model);
    }
    #endregion  BasicMethod
  }
}
