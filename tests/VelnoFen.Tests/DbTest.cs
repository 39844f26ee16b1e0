using System;
using System.Collections;
using System.IO;
using Common;

namespace VelnoFen.Tests
{
    /// <summary>
    /// Each test gets a fresh database file made from the shipped schema. DbHelperSQLite.connectionString is
    /// static, so every class deriving from this one belongs to the collection "db" (never run in parallel).
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "velnofen-" + Guid.NewGuid().ToString("N") + ".db");
        private readonly string saved = DbHelperSQLite.connectionString;

        protected DbTest(bool startUp = true)
        {
            DbHelperSQLite.connectionString = "Data Source=" + file;
            if (startUp) StartUp();
        }

        /// <summary>The schema upgrades App.OnStartup runs at every start.</summary>
        protected static void StartUp()
        {
            BLL.BillInfo bi = new BLL.BillInfo();
            bi.AddFiled();
            bi.AddFiledOrder();
            BLL.SaleFlows sf = new BLL.SaleFlows();
            sf.AddFiled();
            sf.AddFiledorder();
            new BLL.Payments().AddFiled();
            new BLL.Operators().AddFiled();
            new BLL.ItemPrice().AddFiled();
            new BLL.ItemPrice().AddFiledWeight();
        }

        /// <summary>A new SortedList ordered like the program's MySort (Compare always answers -1).</summary>
        protected static SortedList NewBatch() => new SortedList(new AlwaysBefore());

        private sealed class AlwaysBefore : IComparer
        {
            public int Compare(object x, object y) => -1;
        }

        public void Dispose()
        {
            DbHelperSQLite.connectionString = saved;
            File.Delete(file);
        }
    }
}
