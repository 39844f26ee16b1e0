using System;
using System.Data;
using Common;
namespace VelnoFen.DAL
{
  /// <summary>
  /// 表结构升级: adds a column only where the table lacks it (used by the AddFiled* methods)
  /// </summary>
  internal static class SchemaHelper
  {
    public static void AddColumn(string table, string column, string type)
    {
      DataSet ds = DbHelperSQLite.Query("PRAGMA table_info(" + table + ")");
      foreach (DataRow row in ds.Tables[0].Rows)
      {
        if (string.Equals(row["name"].ToString(), column, StringComparison.OrdinalIgnoreCase))
        {
          return;
        }
      }
      DbHelperSQLite.ExecuteSql("alter table " + table + " add column " + column + " " + type);
    }
  }
}
