/*
 * Describes one payment at checkout: PayType names the tender kind, and PayModel carries the
 * amounts due, received and converted, the offer and the change, plus card number, payment code,
 * remark and extra payment details. Every member is a plain get/set pair, so the class computes
 * nothing and keeps no rule between the amounts.
 */
namespace VelnoFen.Model
{
    /// <summary>
    /// 支付类别
    /// </summary>
    public enum PayType
    {
        /// <summary>
        /// Each member has an explicit number, so stored or sent values stay fixed if members are
        /// reordered; the numbers are not contiguous, since AccountPaid is 32 and Combination is 9.
        /// </summary>
        Xianjin = 0,
        WeiXin = 1,
        Alipay = 2,
        Card = 3,
        SNPay = 4,
        BankCard = 5,
        Score = 6,
        Other = 7,
        Others = 8,
        AccountPaid = 32,
        /// <summary>
        /// 多种组合付款（各笔见 PayInfos.payMoneys）
        /// </summary>
        Combination = 9
    }

    public class PayModel
    {
        /// <summary>
        /// A new instance reports Xianjin, because 0 is the enum's default.
        /// </summary>
        private PayType _paytype;   //支付类别
        private decimal _shishou;   //实收
        private decimal _youhui; //掩饰优惠
        /// <summary>
        /// Held as a long, so a card number with leading zeros or letters cannot be kept as
        /// written.
        /// </summary>
        private long _cardno;   //支付卡号
        private decimal _yingshou;  //应收金额
        private decimal _zhaoling;      //找零金额
        private decimal _zhekou;    //折算金额
        private string _paycode;    //付款编码
        private string _remark; //付款备注
        private string _paycontent;//支付信息（数字人民币付款的时候，wxshow加上去的）
        /// <summary>
        /// 支付方式
        /// </summary>
        public PayType paytype
        {
            set { _paytype = value; }
            get { return _paytype; }
        }
        /// <summary>
        /// 实收
        /// </summary>
        public decimal shishou
        {
            set { _shishou = value; }
            get { return _shishou; }
        }

        public decimal youhui
        {
            set { _youhui = value; }
            get { return _youhui; }
        }
        /// <summary>
        /// 卡号
        /// </summary>
        public long cardno
        {
            set { _cardno = value; }
            get { return _cardno; }
        }

        public decimal yingshou
        {
            set { _yingshou = value; }
            get { return _yingshou; }
        }

        public decimal zhaoling
        {
            set { _zhaoling = value; }
            get { return _zhaoling; }
        }

        /// <summary>
        /// 折算
        /// </summary>
        public decimal zhekou
        {
            set { _zhekou = value; }
            get { return _zhekou; }
        }

        public string payCode
        {
            set { _paycode = value; }
            get { return _paycode; }
        }

        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        public string PayContent
        {
            set { _paycontent = value; }
            get { return _paycontent; }
        }


        
    }
    
}
