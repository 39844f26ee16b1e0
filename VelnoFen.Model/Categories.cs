/*
 * Holds a goods category record as a plain serializable object whose properties store and return
 * their fields unchanged.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 商品类别
	/// </summary>
    [Serializable]
	public class Categories
	{
		private long _id;
		private long _tenantid;
		private string _code;
		private string _name;
		/// <summary>
		/// ParentId is nullable and starts null, so a category whose parent was never set reports
		/// HasValue false. Nothing here checks that the parent exists or that the chain has no
		/// loop.
		/// </summary>
		private Nullable<long> _parentid;
		private string _backcolor;
        /// <summary>
        /// Sort starts at 0 and is an ordinary int, so many categories can share the same value.
        /// </summary>
        private int _sort;
        public Categories()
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
		/// 
		/// </summary>
		public Nullable<long> ParentId
		{
			set{ _parentid=value;}
			get{return _parentid;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string BackColor
		{
			set{ _backcolor=value;}
			get{return _backcolor;}
		}
        /// <summary>
        /// 
        /// </summary>
        public int Sort
        {
            set { _sort = value; }
            get { return _sort; }
        }
		#endregion Model

	}
}
