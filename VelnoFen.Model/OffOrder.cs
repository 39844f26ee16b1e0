/*
 * Holds a serializable url and data string pair, an off value starting at 0, and a nullable
 * create_time that starts as null.
 */
using System;

namespace VelnoFen.Model
{
    [Serializable]
	public class OffOrder
	{

        private String _url;
        private String _data;
        private Nullable<DateTime> _create_time;
        private Int32 _off = 0;

        public OffOrder()
		{}
		#region Model

		
		public String url
		{
			set{ _url=value;}
			get{return _url;}
		}
		public String data
		{
			set{ _data=value;}
			get{return _data;}
		}
		public Int32 off
		{
			set{ _off=value;}
			get{return _off;}
		}
		public Nullable<DateTime> create_time
		{
			set{ _create_time=value;}
			get{return _create_time;}
		}
		#endregion Model

	}
}
