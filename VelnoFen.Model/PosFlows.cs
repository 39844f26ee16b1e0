/*
 * Records one card terminal transaction tied to a parent record by MasterId: serial and reference
 * numbers, card number, amount, trading date, and merchant and terminal ids, scoped by tenant and
 * branch.
 */
using System;

namespace VelnoFen.Model
{
     [Serializable]	
	public class PosFlows{
		#region Model

		private int _id;
		private long _tenantid;
		private long _branchid;
		/// <summary>
		/// A bare long with no reference type, so nothing here checks that the parent exists.
		/// </summary>
		private long _masterid;
		/// <summary>
		/// Terminal identifiers are kept as strings, so leading zeros survive as received.
		/// </summary>
		private string _serialnum;
		private string _cardnum;
		/// <summary>
		/// Not nullable: an unset amount reads as 0.
		/// </summary>
		private decimal _paymoney;
		/// <summary>
		/// Not nullable: an unset date reads as DateTime.MinValue, not as missing.
		/// </summary>
		private DateTime _tradingdate;
		private string _merchantnum;
		private string _terminalnum;
		private string _referencenum;
		/// <summary>
		///  
		/// </summary>
		public int Id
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
		public long MasterId
		{
			set{ _masterid=value;}
			get{return _masterid;}
		}
		/// <summary>
		/// 流水号  
		/// </summary>
		public string SerialNum
		{
			set{ _serialnum=value;}
			get{return _serialnum;}
		}
		/// <summary>
		/// 卡号  
		/// </summary>
		public string CardNum
		{
			set{ _cardnum=value;}
			get{return _cardnum;}
		}
		/// <summary>
		/// 交易金额"  
		/// </summary>
		public decimal PayMoney
		{
			set{ _paymoney=value;}
			get{return _paymoney;}
		}
		/// <summary>
		/// 交易日期  
		/// </summary>
		public DateTime TradingDate
		{
			set{ _tradingdate=value;}
			get{return _tradingdate;}
		}
		/// <summary>
		/// 商户号  
		/// </summary>
		public string MerchantNum
		{
			set{ _merchantnum=value;}
			get{return _merchantnum;}
		}
		/// <summary>
		/// 终端号  
		/// </summary>
		public string TerminalNum
		{
			set{ _terminalnum=value;}
			get{return _terminalnum;}
		}
		/// <summary>
		/// 参考号  
		/// </summary>
		public string ReferenceNum
		{
			set{ _referencenum=value;}
			get{return _referencenum;}
		}
		#endregion Model

	}
}
