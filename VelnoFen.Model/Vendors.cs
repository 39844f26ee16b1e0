/*
 * Holds one vendor record for a tenant: code, name, mnemonic, type and status, plus contact
 * person, phone, address and memo. No field has an initialiser, so ids read 0 and strings read
 * null until set.
 */
using System;

namespace VelnoFen.Model
{
     [Serializable]	
	public class Vendors{
		#region Model

		private long _id;
		private long _tenantid;
		private string _code;
		private string _name;
		private string _mnemonic;
		/// <summary>
		/// Type and Status are free strings; this class defines no allowed values and accepts any
		/// text.
		/// </summary>
		private string _type;
		private string _status;
		private string _contacts;
		/// <summary>
		/// Phone is text, so formatting and leading zeros are kept as entered.
		/// </summary>
		private string _phone;
		private string _address;
		/// <summary>
		/// Memo is optional free text with no length limit in this class.
		/// </summary>
		private string _memo;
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
		public string Mnemonic
		{
			set{ _mnemonic=value;}
			get{return _mnemonic;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Type
		{
			set{ _type=value;}
			get{return _type;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 联系人  
		/// </summary>
		public string Contacts
		{
			set{ _contacts=value;}
			get{return _contacts;}
		}
		/// <summary>
		/// 电话  
		/// </summary>
		public string Phone
		{
			set{ _phone=value;}
			get{return _phone;}
		}
		/// <summary>
		/// 地址  
		/// </summary>
		public string Address
		{
			set{ _address=value;}
			get{return _address;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		#endregion Model

	}
}
