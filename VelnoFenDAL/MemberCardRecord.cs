/*
 * Writes one card record row (cardno, money, type, times) into the SQLite MemberCardRecord table
 * with a parameterised insert. It reports success as whether a row was added.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:会员卡消费记录
  /// </summary>
  public class MemberCardRecord
  {
    public MemberCardRecord()
    {}
    #region  基本方法
    /// <summary>
    /// 增加一条数据
    /// </summary>
    public bool Add(VelnoFen.Model.MemberCardRecord model)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("insert into MemberCardRecord(");
      strSql.Append("cardno,money,type,times)");
      strSql.Append(" values (");
      strSql.Append("@cardno,@money,@type,@times)");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@cardno", DbType.Int64,8),
					new SQLiteParameter("@money", DbType.Decimal,8),
					new SQLiteParameter("@type", DbType.Int32,4),
					new SQLiteParameter("@times", DbType.DateTime)};
      // The four values are bound by array position, so their order must match the parameter list
      // above.
      parameters[0].Value = model.cardno;
      parameters[1].Value = model.money;
      parameters[2].Value = model.type;
      parameters[3].Value = model.times;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns true once the insert affects a row.
      if (rows > 0)
      {
        return true;
      }
      else
      {
        return false;
      }
    }
    #endregion  基本方法
  }
}
