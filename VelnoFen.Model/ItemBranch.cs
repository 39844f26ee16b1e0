/*
 * Holds a record of the goods-per-branch table as a plain serializable object whose lower-case
 * property names match the field names. Every value except tare and packweight is a string, so
 * numbers, dates and flags such as weighing, usedate and bartype are kept as text and must be
 * parsed by callers. No field has an initializer, so a new instance has null everywhere, and the
 * two nullable decimals report HasValue false.
 */
using System;

namespace VelnoFen.Model
{
	/// <summary>
	/// 网点商品表
	/// </summary>
    [Serializable]
	public class ItemBranch
	{
		private string _flow;
		private string _branch_no;
		private string _partno;
		/// <summary>
		/// id here is a string, unlike the long Id on the other records in this namespace, so it
		/// cannot be compared numerically without parsing.
		/// </summary>
		private string _id;
		private string _item_no;
		private string _weighing;
		private string _usedate;
		private string _bartype;
		private string _unit;
		/// <summary>
		/// tare and packweight are the only numeric members; both start null rather than 0.
		/// </summary>
		private Nullable<decimal> _tare;
		private string _packtype;
		private Nullable<decimal> _packweight;
		private string _packerror;
		private string _account;
		/// <summary>
		/// other1 through other8 are eight untyped string slots with no meaning fixed in this
		/// class; whatever reads or writes them decides their contents.
		/// </summary>
		private string _other1;
		private string _other2;
		private string _other3;
		private string _other4;
		private string _other5;
		private string _other6;
		private string _other7;
		private string _other8;
		/// <summary>
		/// 
		/// </summary>
		public ItemBranch()
		{}
		#region Model
		/// <summary>
		/// 
		/// </summary>
		public string flow
		{
			set{ _flow=value;}
			get{return _flow;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string branch_no
		{
			set{ _branch_no=value;}
			get{return _branch_no;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string partno
		{
			set{ _partno=value;}
			get{return _partno;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string item_no
		{
			set{ _item_no=value;}
			get{return _item_no;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string weighing
		{
			set{ _weighing=value;}
			get{return _weighing;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string usedate
		{
			set{ _usedate=value;}
			get{return _usedate;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string bartype
		{
			set{ _bartype=value;}
			get{return _bartype;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string unit
		{
			set{ _unit=value;}
			get{return _unit;}
		}
		/// <summary>
		/// 
		/// </summary>
		public Nullable<decimal> tare
		{
			set{ _tare=value;}
			get{return _tare;}
		}
		/// <summary>
		/// 包装类型
		/// </summary>
		public string packtype
		{
			set{ _packtype=value;}
			get{return _packtype;}
		}
		/// <summary>
		/// 包装重量
		/// </summary>
		public Nullable<decimal> packweight
		{
			set{ _packweight=value;}
			get{return _packweight;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string packerror
		{
			set{ _packerror=value;}
			get{return _packerror;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string account
		{
			set{ _account=value;}
			get{return _account;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other1
		{
			set{ _other1=value;}
			get{return _other1;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other2
		{
			set{ _other2=value;}
			get{return _other2;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other3
		{
			set{ _other3=value;}
			get{return _other3;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other4
		{
			set{ _other4=value;}
			get{return _other4;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other5
		{
			set{ _other5=value;}
			get{return _other5;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other6
		{
			set{ _other6=value;}
			get{return _other6;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other7
		{
			set{ _other7=value;}
			get{return _other7;}
		}
		/// <summary>
		/// 
		/// </summary>
		public string other8
		{
			set{ _other8=value;}
			get{return _other8;}
		}
		#endregion Model

	}
}
