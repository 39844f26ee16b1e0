/*
 * Holds one operator login account: tenant and branch keys and codes, login code, name, employee
 * link, status, cashier and discount permissions, a password and the last login time. Each
 * property stores and returns its private field without checks. With no initializers, value types
 * start at 0 and strings start at null.
 */
using System;

namespace VelnoFen.Model
{
    [Serializable]
	public class Operators
	{
		public Operators()
		{}
		#region Model

		private Int64 _id;
		private Int64 _tenantid;
		private Int64 _branchid;
		private String _tenantcode;
		private String _branchcode;
		private String _code;
		private String _name;
		private Int64 _employeeid;
		/// <summary>
		/// Status and IsCashier are strings, so checks must compare text such as "1" or "Y", not
		/// numbers.
		/// </summary>
		private String _status;
		private String _iscashier;
		/// <summary>
		/// PosGrant and DiscountLimit are stored as Int32, so their Y/N permissions are held as
		/// numbers, and an unset value reads 0.
		/// </summary>
		private Int32 _posgrant;
		private Int32 _discountlimit;
		/// <summary>
		/// DiscountAmount is a non-nullable decimal, so an operator with no amount set reads 0m.
		/// </summary>
		private Decimal _discountamount;
		private String _password;
		/// <summary>
		/// LoginTime is a non-nullable DateTime, so it reads DateTime.MinValue until assigned and
		/// is never null.
		/// </summary>
		private DateTime _logintime;

		/// <summary>
		/// 主键
		/// </summary>
		public Int64 Id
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
		public String TenantCode
		{
			set{ _tenantcode=value;}
			get{return _tenantcode;}
		}
		/// <summary>
		/// 公司编号
		/// </summary>
		public String BranchCode
		{
			set{ _branchcode=value;}
			get{return _branchcode;}
		}
		/// <summary>
		/// 编号(登录时用)
		/// </summary>
		public String Code
		{
			set{ _code=value;}
			get{return _code;}
		}
		/// <summary>
		/// 名字
		/// </summary>
		public String Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 员工ID
		/// </summary>
		public Int64 EmployeeId
		{
			set{ _employeeid=value;}
			get{return _employeeid;}
		}
		/// <summary>
		/// 状态，1在用，0删除。
		/// </summary>
		public String Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 是否能收单(Y/N)
		/// </summary>
		public String IsCashier
		{
			set{ _iscashier=value;}
			get{return _iscashier;}
		}
		/// <summary>
		/// pos授权(N/Y)
		/// </summary>
		public Int32 PosGrant
		{
			set{ _posgrant=value;}
			get{return _posgrant;}
		}
		/// <summary>
		/// Y(1)/N(0)是否具有折扣操作权限
		/// </summary>
		public Int32 DiscountLimit
		{
			set{ _discountlimit=value;}
			get{return _discountlimit;}
		}
		/// <summary>
		/// 允许折扣的金额(控制单笔折扣金额)
		/// </summary>
		public Decimal DiscountAmount
		{
			set{ _discountamount=value;}
			get{return _discountamount;}
		}
		/// <summary>
		/// 密碼
		/// </summary>
		public String Password
		{
			set{ _password=value;}
			get{return _password;}
		}
		/// <summary>
		/// 上次登錄處理時間
		/// </summary>
		public DateTime LoginTime
		{
			set{ _logintime=value;}
			get{return _logintime;}
		}
		#endregion Model

	}
}
