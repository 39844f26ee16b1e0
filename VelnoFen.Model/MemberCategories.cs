/*
 * Holds a member category with its discount scheme, discount rate and scoring flag as a plain
 * serializable object whose properties store and return values unchanged.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 可享受折扣类别
	/// </summary>
	[Serializable]
	public class MemberCategories
	{
		private long _id;
		private long _tenantid;
		private string _code;
		private string _name;
		private string _scheme;
		/// <summary>
		/// int? is the same type as Nullable&lt;int&gt;. DiscountRate starts null, and nothing ties
		/// it to Scheme, so a rate can be set while Scheme says no discount.
		/// </summary>
		private int? _discountrate;
		/// <summary>
		/// Scheme and IsCountScore start null, not N, so a new category has neither value until
		/// set.
		/// </summary>
		private string _iscountscore;
		/// <summary>
		/// 
		/// </summary>
		public MemberCategories()
		{}
		#region Model
		/// <summary>
		/// 
		/// </summary>
		public long Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 
		/// </summary>
		public long TenantId
		{
			set{ _tenantid=value;}
			get{return _tenantid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string Code
		{
			set{ _code=value;}
			get{return _code;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// N不享受折扣 D享受折扣
		/// </summary>
		public string Scheme
		{
			set{ _scheme=value;}
			get{return _scheme;}
		}
		/// <summary>
		/// 折扣率
		/// </summary>
		public int? DiscountRate
		{
			set{ _discountrate=value;}
			get{return _discountrate;}
		}
		/// <summary>
		/// 是否可积分
		/// </summary>
		public string IsCountScore
		{
			set{ _iscountscore=value;}
			get{return _iscountscore;}
		}
		#endregion Model

	}
}
