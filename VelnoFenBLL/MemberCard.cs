/*
 * Passes member card lookups by card number, and card updates, straight to a
 * VelnoFen.DAL.MemberCard instance created with each object, and returns the DAL's results
 * unchanged.
 */
using System;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 会员卡
  /// </summary>
  public class MemberCard
  {
    private readonly VelnoFen.DAL.MemberCard dal=new VelnoFen.DAL.MemberCard();
    public MemberCard()
    {}
    #region  BasicMethod
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.MemberCard GetModel(long cardno)
    {
      return dal.GetModel(cardno);
    }
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.MemberCard model)
    {
      return dal.Update(model);
    }
    #endregion  BasicMethod
  }
}
