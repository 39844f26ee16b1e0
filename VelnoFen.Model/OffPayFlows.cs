/*
 * Describes one payment row of a sale bill: the payment method and currency used, the amount,
 * points, card number, change given and a memo, tied back to a bill by BillInfoId and ordered by
 * RowNo. Properties pass straight through to private fields without checks. With no initializers,
 * value types start at 0 and strings and nullables start at null.
 */
using System;

namespace VelnoFen.Model
{
    [Serializable]
	public class OffPayFlows
	{
		public OffPayFlows()
		{}
		#region Model

		private Int32 _id;
		private Int64 _tenantid;
		private Int64 _branchid;
		private Int32 _rowno;
		/// <summary>
		/// PayFlag is an unchecked Int32, so the code meanings in its property comment are kept
		/// only by the code that writes it; a new row starts at 0.
		/// </summary>
		private Int32 _payflag;
		/// <summary>
		/// PaymentId and CurrencyId are non-nullable, so an unset method or currency reads as 0
		/// rather than null.
		/// </summary>
		private Int64 _paymentid;
		private String _paymentcode;
		private String _paymentname;
		private Int64 _currencyid;
		private String _currencycode;
		private String _currencyname;
		/// <summary>
		/// The rate, amount and change values are nullable decimals, so readers must handle null,
		/// for example with GetValueOrDefault(), which returns 0 when the value is unset.
		/// </summary>
		private Nullable<Decimal>  _currencyrate;
		private Nullable<Decimal>  _payamt;
		private Nullable<Int32>  _payscore;
		private String _paycardno;
		private Nullable<Decimal>  _chgamount;
		private String _memo;
		/// <summary>
		/// Same Int32 type as OffBillInfo.Id, so that key fits here without conversion.
		/// </summary>
		private Int32 _billinfoid;
		private Nullable<DateTime>  _operdate;

		/// <summary>
		/// 单据主键
		/// </summary>
		public Int32 Id
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 总公司编号
		/// </summary>
		public Int64 TenantId
		{
			set{ _tenantid=value;}
			get{return _tenantid;}
		}
		/// <summary>
		/// 公司编号
		/// </summary>
		public Int64 BranchId
		{
			set{ _branchid=value;}
			get{return _branchid;}
		}
		/// <summary>
		/// 行号
		/// </summary>
		public Int32 RowNo
		{
			set{ _rowno=value;}
			get{return _rowno;}
		}
		/// <summary>
		/// 本次付款标记（0：表示历史原单支付数据；1：表示退货；2：表示换货；3：表示正常）
		/// </summary>
		public Int32 PayFlag
		{
			set{ _payflag=value;}
			get{return _payflag;}
		}
		/// <summary>
		/// 支付方式
		/// </summary>
		public Int64 PaymentId
		{
			set{ _paymentid=value;}
			get{return _paymentid;}
		}
		/// <summary>
		/// 支付方式编码
		/// </summary>
		public String PaymentCode
		{
			set{ _paymentcode=value;}
			get{return _paymentcode;}
		}
		/// <summary>
		/// 支付方式名称
		/// </summary>
		public String PaymentName
		{
			set{ _paymentname=value;}
			get{return _paymentname;}
		}
		/// <summary>
		/// 货币类型(支付方式有现金时，需要设置)
		/// </summary>
		public Int64 CurrencyId
		{
			set{ _currencyid=value;}
			get{return _currencyid;}
		}
		/// <summary>
		/// 货币类型编码
		/// </summary>
		public String CurrencyCode
		{
			set{ _currencycode=value;}
			get{return _currencycode;}
		}
		/// <summary>
		/// 货币类型名字
		/// </summary>
		public String CurrencyName
		{
			set{ _currencyname=value;}
			get{return _currencyname;}
		}
		/// <summary>
		/// 货币兑换率(支付方式有现金时，需要设置)
		/// </summary>
		public Nullable<Decimal>  CurrencyRate
		{
			set{ _currencyrate=value;}
			get{return _currencyrate;}
		}
		/// <summary>
		/// 付款金额
		/// </summary>
		public Nullable<Decimal>  PayAmt
		{
			set{ _payamt=value;}
			get{return _payamt;}
		}
		/// <summary>
		/// 支付积分(支付方式为贵宾卡时，需要设置)
		/// </summary>
		public Nullable<Int32>  PayScore
		{
			set{ _payscore=value;}
			get{return _payscore;}
		}
		/// <summary>
		/// 使用的贵宾卡号(支付方式为贵宾卡时，需要设置)
		/// </summary>
		public String PayCardNo
		{
			set{ _paycardno=value;}
			get{return _paycardno;}
		}
		/// <summary>
		/// 找零金额(支付方式有现金时，需要设置)
		/// </summary>
		public Nullable<Decimal>  ChgAmount
		{
			set{ _chgamount=value;}
			get{return _chgamount;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public String Memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		/// <summary>
		/// 销售票ID
		/// </summary>
		public Int32 BillInfoId
		{
			set{ _billinfoid=value;}
			get{return _billinfoid;}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
		public Nullable<DateTime>  OperDate
		{
			set{ _operdate=value;}
			get{return _operdate;}
		}
		#endregion Model

	}
}
