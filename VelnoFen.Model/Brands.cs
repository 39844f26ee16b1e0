/*
 * Holds a brand record as a plain serializable object: Id, TenantId, Code and Name, each stored
 * and returned unchanged. Id and TenantId start at 0, and Code and Name start at null.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 品牌
	/// </summary>
    [Serializable]
	public class Brands
	{
		private long _id;
		private long _tenantid;
		private string _code;
        private string _name;
		public Brands()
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
            set { _name = value; }
            get { return _name; }
		}
		#endregion Model

	}
}
