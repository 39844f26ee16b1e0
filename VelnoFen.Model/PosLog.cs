/*
 * Logs one action on a POS machine: seller, shop, user, machine code, action text, a status type,
 * a power on/off marker and a creation time.
 */
using System;

namespace VelnoFen.Model
{
     [Serializable]	
	public class PosLog
	{
		public PosLog()
		{
		}
		#region Model

		private int _id;
		private int? _seller_id;
		private int? _shop_id;
		private string _machine_code;
		private int? _user_id;
		private string _action_content;
		/// <summary>
		/// Starts at 1, so a new entry counts as a normal access until set to 0.
		/// </summary>
		private int? _type=1;
		/// <summary>
		/// Starts at 0, the power-on value, so shutdown entries must set it to 1.
		/// </summary>
		private int? _off=0;	
		/// <summary>
		/// No initialiser, so it stays null until the creator sets a time.
		/// </summary>
		private DateTime? _create_time;
		/// <summary>
		///  
		/// </summary>
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		///  
		/// </summary>
		public int? seller_id
		{
			set{ _seller_id=value;}
			get{return _seller_id;}
		}
		/// <summary>
		///  
		/// </summary>
		public int? shop_id
		{
			set{ _shop_id=value;}
			get{return _shop_id;}
		}
		/// <summary>
		///  
		/// </summary>
		public string machine_code
		{
			set{ _machine_code=value;}
			get{return _machine_code;}
		}
		/// <summary>
		///  
		/// </summary>
		public int? user_id
		{
			set{ _user_id=value;}
			get{return _user_id;}
		}
		/// <summary>
		///  
		/// </summary>
		public string action_content
		{
			set{ _action_content=value;}
			get{return _action_content;}
		}
		/// <summary>
		/// 0错误 1正常访问  
		/// </summary>
		public int? type
		{
			set{ _type=value;}
			get{return _type;}
		}
		/// <summary>
		/// 0开机1关机  
		/// </summary>
		public int? off
		{
			set{ _off=value;}
			get{return _off;}
		}
		/// <summary>
		///  
		/// </summary>
		public DateTime? create_time
		{
			set{ _create_time=value;}
			get{return _create_time;}
		}
		#endregion Model

	}
}
