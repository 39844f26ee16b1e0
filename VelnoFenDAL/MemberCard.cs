/*
 * Reads and updates member cards in the SQLite MemberCard table, keyed by cardno. GetModel runs a
 * parameterised select and maps the first row through DataRowToModel. Update rewrites mobile,
 * type, money and staus for an existing card and reports whether a row matched.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Text;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 数据访问类:会员卡
  /// </summary>
  public class MemberCard
  {
    public MemberCard()
    {}
    #region  基本方法
    /// <summary>
    /// 更新一条数据
    /// </summary>
    public bool Update(VelnoFen.Model.MemberCard model)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("update MemberCard set ");
      strSql.Append("mobile=@mobile,");
      strSql.Append("type=@type,");
      strSql.Append("money=@money,");
      strSql.Append("staus=@staus");
      // Every listed column is overwritten with the model's values. A caller changing one field
      // must therefore pass a model that holds the current values of the others, for example one
      // loaded with GetModel.
      strSql.Append(" where cardno=@cardno ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@mobile", DbType.String,32),
					new SQLiteParameter("@type", DbType.Int32,4),
					new SQLiteParameter("@money", DbType.Decimal,8),
					new SQLiteParameter("@staus", DbType.Int32,4),
					new SQLiteParameter("@cardno", DbType.Int64,8)};
      parameters[0].Value = model.mobile;
      parameters[1].Value = model.type;
      parameters[2].Value = model.money;
      parameters[3].Value = model.staus;
      // The key is bound last because @cardno comes last in the parameter array.
      parameters[4].Value = model.cardno;

      int rows=DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
      // Returns false when no card has this cardno, and Update never inserts a new card.
      if (rows > 0)
      {
        return true;
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.MemberCard GetModel(long cardno)
    {
      StringBuilder strSql=new StringBuilder();
      strSql.Append("select cardno,mobile,type,money,staus from MemberCard ");
      strSql.Append(" where cardno=@cardno ");
      SQLiteParameter[] parameters = {
					new SQLiteParameter("@cardno", DbType.Int64,8)};
      parameters[0].Value = cardno;

      DataSet ds=DbHelperSQLite.Query(strSql.ToString(),parameters);
      // Returns null when the card number is unknown.
      if(ds.Tables[0].Rows.Count>0)
      {
        return DataRowToModel(ds.Tables[0].Rows[0]);
      }
      else
      {
        return null;
      }
    }
    /// <summary>
    /// 得到一个对象实体
    /// </summary>
    public VelnoFen.Model.MemberCard DataRowToModel(DataRow row)
    {
      VelnoFen.Model.MemberCard model=new VelnoFen.Model.MemberCard();
      if (row != null)
      {
        // A DBNull column gives empty text, so the parse is skipped and the model default stays.
        if(row["cardno"]!=null && row["cardno"].ToString()!="")
        {
          model.cardno=long.Parse(row["cardno"].ToString());
        }
        if(row["mobile"]!=null)
        {
          model.mobile=row["mobile"].ToString();
        }
        if(row["type"]!=null && row["type"].ToString()!="")
        {
          model.type=int.Parse(row["type"].ToString());
        }
        if(row["money"]!=null && row["money"].ToString()!="")
        {
          model.money=decimal.Parse(row["money"].ToString());
        }
        if(row["staus"]!=null && row["staus"].ToString()!="")
        {
          model.staus=int.Parse(row["staus"].ToString());
        }
      }
      return model;
    }
    #endregion  基本方法
  }
}
