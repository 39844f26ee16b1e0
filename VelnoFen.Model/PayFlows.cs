/*
 * Records one tender line of a payment: the payment method and currency used, with their ids,
 * codes and names, plus the exchange rate, amount paid, points, card number and change. Each line
 * is scoped by tenant and branch and ordered within its payment by RowNo. Amounts and points are
 * nullable, so readers must tell an unset value from zero.
 */
using System;

namespace VelnoFen.Model
{
     /// <summary>
     /// Marks the type for runtime serialization, which copies every private field below, nullable
     /// ones included.
     /// </summary>
     [Serializable]	
	public class PayFlows{
		#region Model

		private int _id;
		private long _tenantid;
		private long _branchid;
		private int _rowno;
		/// <summary>
		/// A plain int, not an enum; only two values are documented, and nothing here rejects
		/// others.
		/// </summary>
		private int _payflag;
		private long _paymentid;
		/// <summary>
		/// Code and name sit beside PaymentId as copied values; nothing in this class keeps them in
		/// step with the id, and the currency id, code and name work the same way.
		/// </summary>
		private string _paymentcode;
		private string _paymentname;
		private long _currencyid;
		private string _currencycode;
		private string _currencyname;
		private decimal? _currencyrate;
		/// <summary>
		/// Adding decimal? values yields null if any is null, e.g. 10 + null is null, so a total
		/// over lines needs ?? 0.
		/// </summary>
		private decimal? _payamt;
		private int? _payscore;
		private string _paycardno;
		private decimal? _chgamount;
		private string _memo;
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
		public int RowNo
		{
			set{ _rowno=value;}
			get{return _rowno;}
		}
		/// <summary>
		/// 0-多金额收款  1-储值卡抵现  
		/// </summary>
		public int PayFlag
		{
			set{ _payflag=value;}
			get{return _payflag;}
		}
		/// <summary>
		/// 付款方式ID  
		/// </summary>
		public long PaymentId
		{
			set{ _paymentid=value;}
			get{return _paymentid;}
		}
		/// <summary>
		/// 付款方式编码  
		/// </summary>
		public string PaymentCode
		{
			set{ _paymentcode=value;}
			get{return _paymentcode;}
		}
		/// <summary>
		/// 付款方式名称  
		/// </summary>
		public string PaymentName
		{
			set{ _paymentname=value;}
			get{return _paymentname;}
		}
		/// <summary>
		/// 币种ID  
		/// </summary>
		public long CurrencyId
		{
			set{ _currencyid=value;}
			get{return _currencyid;}
		}
		/// <summary>
		/// 币种编码  
		/// </summary>
		public string CurrencyCode
		{
			set{ _currencycode=value;}
			get{return _currencycode;}
		}
		/// <summary>
		/// 币种名称  
		/// </summary>
		public string CurrencyName
		{
			set{ _currencyname=value;}
			get{return _currencyname;}
		}
		/// <summary>
		/// 指定币种折合人民币汇率  
		/// </summary>
		public decimal? CurrencyRate
		{
			set{ _currencyrate=value;}
			get{return _currencyrate;}
		}
		/// <summary>
		/// 付款金额  
		/// </summary>
		public decimal? PayAmt
		{
			set{ _payamt=value;}
			get{return _payamt;}
		}
		/// <summary>
		/// 付款积分  
		/// </summary>
		public int? PayScore
		{
			set{ _payscore=value;}
			get{return _payscore;}
		}
		/// <summary>
		/// 付款卡号  
		/// </summary>
		public string PayCardNo
		{
			set{ _paycardno=value;}
			get{return _paycardno;}
		}
		/// <summary>
		///  
		/// </summary>
		public decimal? ChgAmount
		{
			set{ _chgamount=value;}
			get{return _chgamount;}
		}
		/// <summary>
		/// 备注  
		/// </summary>
		public string Memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		#endregion Model

	}
}
