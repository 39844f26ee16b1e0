/*
 * Holds the setup of a customer display attached over a serial line. It stores the maker, name,
 * model, language, character grid and charset, the port settings and an initialisation command.
 * For each of three lines it keeps a command before the text, the text itself and a command after.
 * Further strings hold commands that light digits for price, total, paid and change, and an
 * optional sound or relay output with three commands. All values are stored as given; nothing here
 * validates, encodes or sends them.
 */
using System;

namespace VelnoFen.Model
{
     [Serializable]	
	public class PosDisplaies{
		#region Model

		private int _id;
		private string _factory;
		private string _name;
		private string _model;
		private int _language;
		private int _lines;
		private int _length;
		/// <summary>
		/// Free text; the comment names two charsets, but nothing here checks the value against
		/// them.
		/// </summary>
		private string _charset;
		/// <summary>
		/// Port settings are each nullable, so any one may be unset while the others hold values;
		/// readers must handle null for each separately.
		/// </summary>
		private int? _baudrate;
		private string _parity;
		private int? _databit;
		private int? _stopbit;
		/// <summary>
		/// The two flow-control codes differ in range: RTS allows 4, while DTR stops at 3.
		/// </summary>
		private int? _flagdtr;
		private int? _flagrts;
		private string _initcmd;
		private string _line1before;
		private string _line1display;
		private string _line1after;
		private string _line2before;
		private string _line2display;
		private string _line2after;
		private string _line3before;
		private string _line3display;
		private string _line3after;
		/// <summary>
		/// Nullable switch for the digit-lit display whose five command strings follow.
		/// </summary>
		private int? _lightdisplay;
		private string _lightblack;
		private string _lightprice;
		/// <summary>
		/// LightTotal, LightPaid and LightChange follow the same pattern as LightPrice, with one
		/// command string per figure shown.
		/// </summary>
		private string _lighttotal;		
		private string _lightpaid;		
		private string _lightchange;		
		/// <summary>
		/// Chooses the output kind among three documented codes; SoundCmd1 to SoundCmd3 hold the
		/// command strings for it, and null means no choice was stored.
		/// </summary>
		private int? _soundfunc;
		private string _soundcmd1;
		private string _soundcmd2;
		private string _soundcmd3;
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
		public string Factory
		{
			set{ _factory=value;}
			get{return _factory;}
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
		public string Model
		{
			set{ _model=value;}
			get{return _model;}
		}
		/// <summary>
		/// 语言：0-中文，1-英文  
		/// </summary>
		public int Language
		{
			set{ _language=value;}
			get{return _language;}
		}
		/// <summary>
		/// 行数  
		/// </summary>
		public int Lines
		{
			set{ _lines=value;}
			get{return _lines;}
		}
		/// <summary>
		/// 列数  
		/// </summary>
		public int Length
		{
			set{ _length=value;}
			get{return _length;}
		}
		/// <summary>
		/// GB2312,Unicode  
		/// </summary>
		public string Charset
		{
			set{ _charset=value;}
			get{return _charset;}
		}
		/// <summary>
		/// 波特率  
		/// </summary>
		public int? Baudrate
		{
			set{ _baudrate=value;}
			get{return _baudrate;}
		}
		/// <summary>
		/// 奇偶校验  
		/// </summary>
		public string Parity
		{
			set{ _parity=value;}
			get{return _parity;}
		}
		/// <summary>
		/// 数据位  
		/// </summary>
		public int? Databit
		{
			set{ _databit=value;}
			get{return _databit;}
		}
		/// <summary>
		/// 停止位  
		/// </summary>
		public int? Stopbit
		{
			set{ _stopbit=value;}
			get{return _stopbit;}
		}
		/// <summary>
		/// DTR流控制:0-不设置,1-禁止,2-允许,3-握手  
		/// </summary>
		public int? FlagDTR
		{
			set{ _flagdtr=value;}
			get{return _flagdtr;}
		}
		/// <summary>
		/// RTS流控制:0-不设置,1-禁止,2-允许,3-握手,4-切换  
		/// </summary>
		public int? FlagRTS
		{
			set{ _flagrts=value;}
			get{return _flagrts;}
		}
		/// <summary>
		/// 初始化指令  
		/// </summary>
		public string InitCmd
		{
			set{ _initcmd=value;}
			get{return _initcmd;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line1Before
		{
			set{ _line1before=value;}
			get{return _line1before;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line1Display
		{
			set{ _line1display=value;}
			get{return _line1display;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line1After
		{
			set{ _line1after=value;}
			get{return _line1after;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line2Before
		{
			set{ _line2before=value;}
			get{return _line2before;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line2Display
		{
			set{ _line2display=value;}
			get{return _line2display;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line2After
		{
			set{ _line2after=value;}
			get{return _line2after;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line3Before
		{
			set{ _line3before=value;}
			get{return _line3before;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line3Display
		{
			set{ _line3display=value;}
			get{return _line3display;}
		}
		/// <summary>
		///  
		/// </summary>
		public string Line3After
		{
			set{ _line3after=value;}
			get{return _line3after;}
		}
		/// <summary>
		/// 点阵LED显示  
		/// </summary>
		public int? LightDisplay
		{
			set{ _lightdisplay=value;}
			get{return _lightdisplay;}
		}
		/// <summary>
		/// 按位点亮显示指令  
		/// </summary>
		public string LightBlack
		{
			set{ _lightblack=value;}
			get{return _lightblack;}
		}
		/// <summary>
		/// 按位点亮单价指令  
		/// </summary>
		public string LightPrice
		{
			set{ _lightprice=value;}
			get{return _lightprice;}
		}
		/// <summary>
		/// 按位点亮总计指令  
		/// </summary>
		public string LightTotal
		{
			set{ _lighttotal=value;}
			get{return _lighttotal;}
		}
		/// <summary>
		/// 按位点亮实收指令  
		/// </summary>
		public string LightPaid
		{
			set{ _lightpaid=value;}
			get{return _lightpaid;}
		}
		/// <summary>
		/// 按位点亮找零指令  
		/// </summary>
		public string LightChange
		{
			set{ _lightchange=value;}
			get{return _lightchange;}
		}
		/// <summary>
		/// 单片机发声功能:0-不使用,1-100MA以上继电器(用于连接报警喇叭模块,开锱钱箱),2-1MA以下LED(用于调试)  
		/// </summary>
		public int? SoundFunc
		{
			set{ _soundfunc=value;}
			get{return _soundfunc;}
		}
		/// <summary>
		/// 点亮发声指令1  
		/// </summary>
		public string SoundCmd1
		{
			set{ _soundcmd1=value;}
			get{return _soundcmd1;}
		}
		/// <summary>
		/// 点亮发声指令2  
		/// </summary>
		public string SoundCmd2
		{
			set{ _soundcmd2=value;}
			get{return _soundcmd2;}
		}
		/// <summary>
		/// 点亮发声指令3  
		/// </summary>
		public string SoundCmd3
		{
			set{ _soundcmd3=value;}
			get{return _soundcmd3;}
		}
		#endregion Model

	}
}
