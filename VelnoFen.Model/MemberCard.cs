/*
 * Holds a member card's stored-value record as a plain serializable object with lower-case
 * property names matching the fields.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 会员卡储值表
	/// </summary>
    [Serializable]
	public class MemberCard
	{
		/// <summary>
		/// cardno is a non-nullable long starting at 0, while type, money and staus are nullable
		/// and start null, and mobile is a string starting null.
		/// </summary>
		private long _cardno;
		private string _mobile;
		private Nullable<int> _type;
		private Nullable<decimal> _money;
		private Nullable<int> _staus;
		/// <summary>
		/// 
		/// </summary>
		public MemberCard()
		{}
		#region Model
		/// <summary>
		/// 
		/// </summary>
		public long cardno
		{
			set{ _cardno=value;}
			get{return _cardno;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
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
		public Nullable<decimal> money
		{
			set{ _money=value;}
			get{return _money;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<int> staus
		{
			set{ _staus=value;}
			get{return _staus;}
		}
		#endregion Model

	}
}
