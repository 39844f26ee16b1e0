/*
 * Describes one payment method a tenant offers: code, name, the currency it settles in with its
 * rate, a type number, and an icon path used for custom tenders. It is marked serializable, so
 * runtime serialization copies its fields.
 */
using System;

namespace VelnoFen.Model
{
    /// <summary>
    /// 付款方式实体类
    /// </summary>
     [Serializable]	
	public class Payments{
		#region Model

		private long _id;
		private long _tenantid;
		private string _code;
		private string _name;
		private long  _currencyid;
		private string _currencycode;
		private string _currencyname;
		/// <summary>
		/// Not nullable, so an unset rate reads as 0 rather than missing; an amount multiplied by
		/// it then becomes 0.
		/// </summary>
		private decimal _currencyrate;
		/// <summary>
		/// Starts at 0 rather than null, so a new method reports the first listed type until set;
		/// the setter still accepts null.
		/// </summary>
		private int? _paymenttype=0;
        private string _payimg;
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
		public long CurrencyId
		{
			set{ _currencyid=value;}
			get{return _currencyid;}
		}
		/// <summary>
		///  
		/// </summary>
		public string CurrencyCode
		{
			set{ _currencycode=value;}
			get{return _currencycode;}
		}
		/// <summary>
		///  
		/// </summary>
		public string CurrencyName
		{
			set{ _currencyname=value;}
			get{return _currencyname;}
		}
		/// <summary>
		///  
		/// </summary>
		public decimal CurrencyRate
		{
			set{ _currencyrate=value;}
			get{return _currencyrate;}
		}
		/// <summary>
		/// 0-现金 1-微信支付 2-支付宝支付 3-会员卡 4-银联POS 
		/// </summary>
		public int? PaymentType
		{
			set{ _paymenttype=value;}
			get{return _paymenttype;}
		}
        /// <summary>
        /// PaymentType==8，自定义收款，记录界面如下 pos.OtherAQPay(Convert.ToDouble(payAmt), paytypename); 显示的图标
        /// </summary>
        public string PayImg
        {
            set { _payimg = value; }
            get { return _payimg; }
        }
		#endregion Model

	}
}
