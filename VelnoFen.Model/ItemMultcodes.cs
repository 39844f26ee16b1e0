/*
 * Holds one extra code linked to an item as a plain serializable object. ItemId holds an item's
 * Id, and nothing here enforces that the code is unique or that the item exists.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 多条码
	/// </summary>
    [Serializable]
	public class ItemMultcodes
	{
		private long _id;
		private long _tenantid;
		private string _code;
		private long _itemid;
		/// <summary>
		/// 
		/// </summary>
		public ItemMultcodes()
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
		public long ItemId
		{
			set{ _itemid=value;}
			get{return _itemid;}
		}
		#endregion Model
	}
}
