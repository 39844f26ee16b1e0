/*
 * Maps a row of SQLite's sqlite_sequence table, pairing a table name with its last sequence value.
 */
namespace Model
{
    public class sqlite_sequence
    {
        public sqlite_sequence()
        { }

        #region Model
        private string _name;
        /// <summary>
        /// Stored as text, not a number; parse it before comparing.
        /// </summary>
        private string _seq;
        /// <summary>
        /// 
        /// </summary>
        public string name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string seq
        {
            set { _seq = value; }
            get { return _seq; }
        }
        #endregion Model
     }
}
