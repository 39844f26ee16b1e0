/*
 * Adds member card consumption records by passing each model to a VelnoFen.DAL.MemberCardRecord
 * instance and returning its bool.
 */
using System;
namespace VelnoFen.BLL
{
  /// <summary>
  /// 会员卡消费记录
  /// </summary>
  public class MemberCardRecord
  {
    private readonly VelnoFen.DAL.MemberCardRecord dal=new VelnoFen.DAL.MemberCardRecord();
    public MemberCardRecord()
    {}
    #region  BasicMethod
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.MemberCardRecord model)
    {
      return dal.Add(model);
    }
    #endregion  BasicMethod
  }
}
