using System;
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
      return dal.DeleteAllPayments();
    }
    #endregion  BasicMethod
  }
}
