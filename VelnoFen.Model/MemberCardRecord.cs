/*
 * Holds one stored-value record of a member card as a plain serializable object. Every member,
 * including cardno, is nullable and starts null.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 会员卡储值记录表
	/// </summary>
    [Serializable]
	public class MemberCardRecord
	{
		/// <summary>
		/// cardno here is a nullable long while MemberCard.cardno is not, so matching the two needs
		/// a null check first.
		/// </summary>
		private Nullable<long> _cardno;
		private Nullable<decimal> _money;
		private Nullable<int> _type;
		private Nullable<DateTime> _times;
		/// <summary>
		/// 
		/// </summary>
		public MemberCardRecord()
		{}
		#region Model
		/// <summary>
		/// 
		/// </summary>
		public Nullable<long> cardno
		{
			set{ _cardno=value;}
			get{return _cardno;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<decimal> money
		{
			set{ _money=value;}
			get{return _money;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<int> type
		{
			set{ _type=value;}
			get{return _type;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<DateTime> times
		{
			set{ _times=value;}
			get{return _times;}
		}
		#endregion Model

	}
}
