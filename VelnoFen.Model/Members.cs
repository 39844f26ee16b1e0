/*
 * Holds one member's account and profile record as a plain serializable object with no behaviour
 * of its own. Each public property reads and writes one private field directly, with no validation
 * or conversion, so any value the caller supplies, including null for the string and nullable
 * fields, is stored as given. Field initializers set the starting values that callers see until
 * they overwrite them.
 */
using System;

namespace VelnoFen.Model
{
    /// <summary>
    /// [Serializable] lets .NET runtime serializers persist this object by its private fields, so
    /// renaming or retyping a field changes the stored shape for those serializers.
    /// </summary>
    [Serializable]
    public class Members
    {

        /// <summary>
        /// No initializer, so user_id reads 0 on a new instance until it is set.
        /// </summary>
        private Int32 _user_id;
        /// <summary>
        /// Nullable but starts at 0 rather than null, so a fresh member reports HasValue true; only
        /// an explicit null assignment makes it empty.
        /// </summary>
        private Nullable<Int32> _leader_uid = 0;
        private Int32 _seller_id = 0;
        private Nullable<Int32> _shop_id = 0;
        /// <summary>
        /// All string fields in this class start as empty strings, so a new instance never returns
        /// null for them unless a caller assigns null.
        /// </summary>
        private String _user_name = "";
        private String _password = "";
        private String _mobile = "";
        /// <summary>
        /// Starts at 1, not null or 0, so an unset sex reads as 1.
        /// </summary>
        private Nullable<Int32> _sex = 1;
        /// <summary>
        /// Unlike the numeric nullables, birthday, last_login_date and create_time have no
        /// initializer and start as null.
        /// </summary>
        private Nullable<DateTime> _birthday;
        private String _qq = "";
        private String _email = "";
        private Nullable<Int32> _integal = 0;
        private Nullable<Int32> _rank = 0;
        private String _city = "";
        private String _province = "";
        private String _country = "";
        private String _real_name = "";
        private Nullable<Int32> _disabled = 0;
        private String _photo = "";
        private String _remark = "";
        private Nullable<DateTime> _last_login_date;
        private Nullable<DateTime> _create_time;

        /// <summary>
        /// Empty, so every starting value comes from the field initializers above.
        /// </summary>
        public Members()
        { }
        #region Model
        public Int32 user_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public Nullable<Int32> leader_uid
        {
            set { _leader_uid = value; }
            get { return _leader_uid; }
        }
        public Int32 seller_id
        {
            set { _seller_id = value; }
            get { return _seller_id; }
        }
        public Nullable<Int32> shop_id
        {
            set { _shop_id = value; }
            get { return _shop_id; }
        }
        public String user_name
        {
            set { _user_name = value; }
            get { return _user_name; }
        }
        public String password
        {
            set { _password = value; }
            get { return _password; }
        }
        public String mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public Nullable<Int32> sex
        {
            set { _sex = value; }
            get { return _sex; }
        }
        public Nullable<DateTime> birthday
        {
            set { _birthday = value; }
            get { return _birthday; }
        }
        public String qq
        {
            set { _qq = value; }
            get { return _qq; }
        }
        public String email
        {
            set { _email = value; }
            get { return _email; }
        }
        public Nullable<Int32> integal
        {
            set { _integal = value; }
            get { return _integal; }
        }
        public Nullable<Int32> rank
        {
            set { _rank = value; }
            get { return _rank; }
        }
        public String city
        {
            set { _city = value; }
            get { return _city; }
        }
        public String province
        {
            set { _province = value; }
            get { return _province; }
        }
        public String country
        {
            set { _country = value; }
            get { return _country; }
        }
        public String real_name
        {
            set { _real_name = value; }
            get { return _real_name; }
        }
        public Nullable<Int32> disabled
        {
            set { _disabled = value; }
            get { return _disabled; }
        }
        public String photo
        {
            set { _photo = value; }
            get { return _photo; }
        }
        public String remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public Nullable<DateTime> last_login_date
        {
            set { _last_login_date = value; }
            get { return _last_login_date; }
        }
        public Nullable<DateTime> create_time
        {
            set { _create_time = value; }
            get { return _create_time; }
        }
        #endregion Model
    }
}
