/*
 * Holds one row of a bill list, keeping a reference to the full Items record next to separate
 * values such as code, name, quantity and prices. Properties store and return values without
 * checks, so Code, Name and the prices are not kept in step with Item. Unlike the other models
 * here, the class is not marked Serializable, so runtime binary serialization of it, or of an
 * object graph containing it, fails.
 */
namespace VelnoFen.Model
{
    /// <summary>
    /// 单据明细
    /// </summary>
    public class ListItem
    {
        /// <summary>
        /// Item is stored by reference, so changes made through it are seen by every holder of the
        /// same Items instance.
        /// </summary>
        private Items _item;
        private int _rowNo;
        private string _code;
        private string _name;
        private decimal _num;
        private decimal _originalPrice;
        private decimal _vipPrice;
        private decimal _salePrice;
        /// <summary>
        /// CountPrice is not computed from Num and SalePrice here; it holds whatever was last set.
        /// </summary>
        private decimal _countPrice;
        /// <summary>
        /// isZheKou, isFree and isScan are int flags starting at 0; any other value is stored as
        /// is.
        /// </summary>
        private int _isZheKou ;
        private int _isFree;
        private decimal _zheKou ;
        private int _isScan = 0;

        public ListItem() { }

        public Items Item
        {
            set { _item = value; }
            get { return _item; }
        }
        public int RowNo
        {
            set { _rowNo = value; }
            get { return _rowNo; }
        }
        public string Code
        {
            set { _code = value; }
            get { return _code; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public decimal Num
        {
            set { _num = value; }
            get { return _num; }
        }
        public decimal OriginalPrice
        {
            set { _originalPrice = value; }
            get { return _originalPrice; }
        }
        public decimal VipPrice
        {
            set { _vipPrice = value; }
            get { return _vipPrice; }
        }
        public decimal SalePrice
        {
            set { _salePrice = value; }
            get { return _salePrice; }
        }
        public decimal CountPrice
        {
            set { _countPrice = value; }
            get { return _countPrice; }
        }
        public int isZheKou
        {
            set { _isZheKou = value; }
            get { return _isZheKou; }
        }
        public int isFree
        {
            set { _isFree = value; }
            get { return _isFree; }
        }
        public decimal ZheKou
        {
            set { _zheKou = value; }
            get { return _zheKou; }
        }
        public int isScan
        {
            set { _isScan = value; }
            get { return _isScan; }
        }
        
    }
}
