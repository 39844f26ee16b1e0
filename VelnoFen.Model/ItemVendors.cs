/*
 * Holds a link between an item and a vendor for one tenant and branch, with the contract price for
 * that pair, as a plain serializable object.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 商品供应商表
	/// </summary>
    [Serializable]
	public class ItemVendors
	{
		private long _id;
		private long _tenantid;
		private long _branchid;
		private long _itemid;
		private long _vendorid;
		/// <summary>
		/// ContractPrice is a non-nullable decimal starting at 0, so an unset price cannot be told
		/// apart from a real price of 0.
		/// </summary>
		private decimal _contractprice;
		/// <summary>
		/// 
		/// </summary>
		public ItemVendors()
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
		public long BranchId
		{
			set{ _branchid=value;}
			get{return _branchid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public long ItemId
		{
			set{ _itemid=value;}
			get{return _itemid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public long VendorId
		{
			set{ _vendorid=value;}
			get{return _vendorid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public decimal ContractPrice
		{
			set{ _contractprice=value;}
			get{return _contractprice;}
		}
		#endregion Model

	}
}
