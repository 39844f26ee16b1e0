using System;

namespace VelnoFen.Model
{
    /// <summary>
    /// 参数实体类
    /// </summary>
     [Serializable]	
	public class SysParms{
		#region Model

		private string _keyid;
		/// <summary>
		/// Every value is stored as text whatever it means, and callers parse it. The summary gives
		/// "POS" as a Type.
		/// </summary>
		private string _keyvalue;
		private string _type;
		/// <summary>
		/// 参数ID  
		/// </summary>
		public string KeyId
		{
			set{ _keyid=value;}
			get{return _keyid;}
		}
		/// <summary>
		/// 参数值  
		/// </summary>
		public string KeyValue
		{
			set{ _keyvalue=value;}
			get{return _keyvalue;}
		}
		/// <summary>
		/// 类型：POS-收银机参数  
		/// </summary>
		public string Type
		{
			set{ _type=value;}
			get{return _type;}
		}
		#endregion Model

	}
}
