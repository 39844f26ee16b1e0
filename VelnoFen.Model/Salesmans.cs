/*
 * Describes one salesman by long id, code and name, the same shapes as SaleFlows' SalesmanId and
 * SalesmanCode.
 */
using System;

namespace VelnoFen.Model
{
    /// <summary>
    /// 导购员
    /// </summary>
     [Serializable]	
	public class Salesmans{
		#region Model

		/// <summary>
		/// No field has an initialiser, so a new instance has id 0 and null strings.
		/// </summary>
		private long _id;
		private string _code;
		private string _name;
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
		#endregion Model

	}
}
