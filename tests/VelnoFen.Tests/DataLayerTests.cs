/*
 * Tests the program's SQLite data layer end to end. Each test writes rows through the BLL or DAL
 * classes, reads them back, and checks the behaviour other code relies on, including the raw SQL
 * where clauses that the login, upload and bill query code passes in as text. Every class derives
 * from DbTest and is in the shared "db" collection. Sync-style writes take two steps in a fixed
 * order: AddSqlSortedList adds one statement per model to a list started by NewBatch, and nothing
 * reaches the database until AddSqlTran runs that list. The last class skips DbTest's start-up
 * step so that it can watch StartUp add columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using Xunit;

namespace VelnoFen.Tests
{
    /// <summary>
    /// xUnit never runs classes in the same collection in parallel, so these tests take turns on
    /// the one database that DbHelperSQLite works against.
    /// </summary>
    [Collection("db")]
    public class SysParmsTests : DbTest
    {
        [Fact]
        public void KeyIsAddedReadUpdatedAndMissingKeyIsNull()
        {
            BLL.SysParms bll = new BLL.SysParms();
            // A key that is absent gives null rather than a model with empty fields. The same
            // check at the end shows that adding shop_id created no other key.
            Assert.Null(bll.GetModel("shop_id"));
            Assert.True(bll.Add(new Model.SysParms { KeyId = "shop_id", KeyValue = "7" }));
            Assert.Equal("7", bll.GetModel("shop_id").KeyValue);
            // Update writes Type as well as KeyValue, because both read back changed.
            Assert.True(bll.Update(new Model.SysParms { KeyId = "shop_id", KeyValue = "8", Type = "s" }));
            Model.SysParms read = bll.GetModel("shop_id");
            Assert.Equal("8", read.KeyValue);
            Assert.Equal("s", read.Type);
            Assert.Null(bll.GetModel("seller_id"));
        }
    }

    [Collection("db")]
    public class OperatorsTests : DbTest
    {
        [Fact]
        public void LoginWhereClauseFindsTheCashierAddedThenUpdated()
        {
            BLL.Operators bll = new BLL.Operators();
            Assert.False(bll.Exists(21));
            Model.Operators op = new Model.Operators { Id = 21, Code = "anna", Password = "p1", TenantId = 3, BranchId = 5, Name = "Anna", EmployeeId = 0, Status = "89", IsCashier = "1", PosGrant = 3, DiscountLimit = 100, LoginTime = new DateTime(2024, 5, 6, 7, 8, 9) };
            Assert.True(bll.Add(op));
            Assert.True(bll.Exists(21));
            // The login check is a raw SQL fragment with the password pasted in through
            // string.Format. A count of 1 means exactly one cashier matches that code, password,
            // tenant and branch.
            string login = " Code='anna' and Password='{0}' and TenantId=3 and BranchId=5";
            Assert.Equal(1, bll.GetRecordCount(string.Format(login, "p1")));

            op.Password = "p2";
            Assert.True(bll.Update(op));
            // After the update the old password no longer matches, so Update replaces the row's
            // password and does not add a second row.
            Assert.Equal(0, bll.GetRecordCount(string.Format(login, "p1")));
            Assert.Equal(1, bll.GetRecordCount(string.Format(login, "p2")));

            // Writing the column as lower-case code still matches, because SQLite treats column
            // names case-insensitively.
            Model.Operators read = bll.GetModelList(" code='anna' and TenantId=3")[0];
            Assert.Equal(21, read.Id);
            Assert.Equal("Anna", read.Name);
            Assert.Equal(0, read.EmployeeId);
            // LoginTime must come back equal to the whole second, so Add and read-back keep the
            // time part and do not truncate it to the date.
            Assert.Equal(op.LoginTime, read.LoginTime);
            Assert.Equal("p2", bll.GetModel(21).Password);
        }

        [Fact]
        public void OnlyAManagerWithTheLocalPasswordPassesTheManagerCheck()
        {
            // Sync stores EmployeeId 0 for a manager and 1 for any other cashier; passwords in the resetPwd form.
            BLL.Operators bll = new BLL.Operators();
            bll.Add(new Model.Operators { Id = 1, Code = "boss", Password = StaticFunction.resetPwd("123456", "3"), TenantId = 3, EmployeeId = 0 });
            bll.Add(new Model.Operators { Id = 2, Code = "anna", Password = StaticFunction.resetPwd("123456", "3"), TenantId = 3, EmployeeId = 1 });
            Assert.True(bll.ExistsManager("boss", StaticFunction.resetPwd("123456", "3"), 3));
            Assert.False(bll.ExistsManager("boss", StaticFunction.resetPwd("654321", "3"), 3));
            Assert.False(bll.ExistsManager("anna", StaticFunction.resetPwd("123456", "3"), 3));
            // A code that carries quotes and an always-true condition must still find no manager.
            // ExistsManager therefore must not splice the code into its SQL as plain text.
            Assert.False(bll.ExistsManager("boss' or '1'='1", "x", 3));
        }
    }

    [Collection("db")]
    public class SyncBatchTests : DbTest
    {
        /// <summary>
        /// Every goods row here uses tenant 5 and category 99998, and reuses the code as the name,
        /// short name and SKU code, so a test can tell two goods apart by code alone.
        /// </summary>
        private static Model.Items Goods(long id, string code) => new Model.Items { Id = id, TenantId = 5, Code = code, Name = code, ShortName = code, SalePrice = 2.5m, UnitId = 9, UnitName = "个", CategoryId = 99998, MeasureFlag = "P", goods_sku_code = code };

        [Fact]
        public void CategoriesItemsAndPricesGoInOneBatchEachAndCanBeDeleted()
        {
            // As in Synchronous.CategoryGet: one model object re-filled for each row of the batch.
            BLL.Categories categories = new BLL.Categories();
            SortedList sql = NewBatch();
            Model.Categories c = new Model.Categories { Id = 99998, Name = "其它商品", Code = "99998", Sort = 1 };
            sql = categories.AddSqlSortedList(sql, c);
            // Both ids exist afterwards. This shows that each AddSqlSortedList call takes the
            // object's values at the moment it is called; if it kept a reference to c, both
            // statements would carry Id 12.
            c.Id = 12; c.Name = "饮料"; c.Code = "12";
            sql = categories.AddSqlSortedList(sql, c);
            // The statements run only here, so the Exists checks before this line would still be
            // false.
            categories.AddSqlTran(sql);
            Assert.True(categories.Exists(99998));
            Assert.True(categories.Exists(12));
            Assert.True(categories.Delete(12));
            Assert.False(categories.Exists(12));
            // DeleteAll returns true and also removes the 99998 row that Delete(12) left in place.
            Assert.True(categories.DeleteAll());
            Assert.False(categories.Exists(99998));

            BLL.Items items = new BLL.Items();
            sql = NewBatch();
            sql = items.AddSqlSortedList(sql, Goods(1, "A1"));
            sql = items.AddSqlSortedList(sql, Goods(2, "B2"));
            items.AddSqlTran(sql);
            DAL.Items dal = new DAL.Items();
            Assert.True(dal.Exists(1) && dal.Exists(2));
            Assert.Equal("B2", dal.GetModel(2).goods_sku_code);
            Assert.True(items.Delete(1));
            Assert.False(dal.Exists(1));
            Assert.True(items.DeleteAll());
            Assert.False(dal.Exists(2));

            BLL.ItemPrice prices = new BLL.ItemPrice();
            sql = NewBatch();
            sql = prices.AddSqlSortedList(sql, new Model.ItemPrice { seller_id = 3, goods_id = 1, sale_unit_id = 9, sale_unit_name = "个", sale_price = 2.5m, cost_price = 1.2m, vip_price = 2.25m, is_weight = "10" });
            // Prices are keyed by seller, goods and sale unit, so goods 1 can hold one row for
            // unit 9 and another for unit 10.
            sql = prices.AddSqlSortedList(sql, new Model.ItemPrice { seller_id = 3, goods_id = 1, sale_unit_id = 10, sale_unit_name = "箱", sale_price = 28m });
            sql = prices.AddSqlSortedList(sql, new Model.ItemPrice { seller_id = 3, goods_id = 2, sale_unit_id = 9, sale_unit_name = "个" });
            prices.AddSqlTran(sql);
            Model.ItemPrice read = prices.GetModel(3, 1, 9);
            Assert.Equal(2.25m, read.vip_price);
            Assert.Equal("10", read.is_weight);
            Assert.Equal("箱", prices.GetModel(3, 1, 10).sale_unit_name);
            // Delete(3, 1) removes every unit row of goods 1 for seller 3 (both 9 and 10) but
            // leaves goods 2.
            Assert.True(prices.Delete(3, 1));
            Assert.Null(prices.GetModel(3, 1, 9));
            Assert.Null(prices.GetModel(3, 1, 10));
            Assert.NotNull(prices.GetModel(3, 2, 9));
            Assert.True(prices.DeleteAll());
            Assert.Null(prices.GetModel(3, 2, 9));
        }

        [Fact]
        public void FailingBatchLeavesNothingBehind()
        {
            BLL.Items items = new BLL.Items();
            SortedList sql = NewBatch();
            sql = items.AddSqlSortedList(sql, Goods(1, "A1"));
            // This second statement repeats Id 1, so the batch throws. Exists(1) is false
            // afterwards, which means the first insert was rolled back with it: AddSqlTran applies
            // either all of its statements or none.
            sql = items.AddSqlSortedList(sql, Goods(1, "A1"));
            Assert.ThrowsAny<Exception>(() => items.AddSqlTran(sql));
            Assert.False(new DAL.Items().Exists(1));
        }
    }

    [Collection("db")]
    public class ItemsMendTests : DbTest
    {
        [Fact]
        public void ExistsAndExistsCodeAnswerFromTheCount()
        {
            DAL.Items dal = new DAL.Items();
            Assert.False(dal.Exists(4));
            // ExistsCode looks up by Code, not by Id.
            Assert.False(dal.ExistsCode("690123"));
            Assert.True(dal.Add(new Model.Items { Id = 4, Code = "690123", Name = "水" }));
            Assert.True(dal.Exists(4));
            Assert.True(dal.ExistsCode("690123"));
            Assert.False(dal.Exists(5));
        }
    }

    [Collection("db")]
    public class GoodsLookupTests : DbTest
    {
        [Fact]
        public void ScannedCodeFindsGoodsByCodeOrSkuAndAUnitBarcodeFindsItsOwnUnit()
        {
            BLL.Items items = new BLL.Items();
            // The goods row is written with Code A1 and a separate goods_sku_code S1, so the next
            // two lookups show that GetModelByCode matches either column.
            items.AddSqlTran(items.AddSqlSortedList(NewBatch(), new Model.Items { Id = 1, Code = "A1", goods_sku_code = "S1", UnitId = 9, UnitName = "个" }));
            Assert.Equal(1, items.GetModelByCode("A1").Id);
            Assert.Equal(1, items.GetModelByCode("S1").Id);
            Assert.Null(items.GetModelByCode("690010"));

            BLL.ItemPrice prices = new BLL.ItemPrice();
            SortedList sql = NewBatch();
            sql = prices.AddSqlSortedList(sql, new Model.ItemPrice { seller_id = 3, goods_id = 1, sale_unit_id = 10, sale_unit_name = "箱", sku_code = "690010" });
            sql = prices.AddSqlSortedList(sql, new Model.ItemPrice { seller_id = 3, goods_id = 7, sale_unit_id = 9, sku_code = "690077" });
            prices.AddSqlTran(sql);
            // GetModelBySku finds the price row by its unit barcode. It returns the box unit 10
            // even though the goods' base unit is 9, so a scanned box barcode sells a box.
            Model.ItemPrice box = prices.GetModelBySku("690010");
            Assert.Equal(1, box.goods_id);
            Assert.Equal(10, box.sale_unit_id);
            Assert.Equal(9, items.GetModel(box.goods_id).UnitId);
            // a unit barcode whose goods are not in Items is not found
            Assert.Null(prices.GetModelBySku("690077"));
        }
    }

    [Collection("db")]
    public class BillInfoTests : DbTest
    {
        /// <summary>
        /// The amounts are consistent: YingShou 12.5 less ZheKou 2.5 and MoLing 0.3 gives SaleMoney
        /// 9.7. Every bill belongs to operator 21 and has the same fixed addTime, so only the
        /// number, DataFlag and IsSaving differ.
        /// </summary>
        private static Model.BillInfo Bill(string no, int dataFlag, string isSaving) => new Model.BillInfo { BillNo = no, DataFlag = dataFlag, IsSaving = isSaving, SaleMoney = 9.7m, YingShou = 12.5m, ZheKou = 2.5m, MoLing = 0.3m, ZhaoLing = 0.3m, MemberCardNo = "", addTime = new DateTime(2024, 1, 2, 3, 4, 5), OperId = 21 };

        [Fact]
        public void BillsAreAddedFoundUpdatedAndPickedForUpload()
        {
            BLL.BillInfo bll = new BLL.BillInfo();
            // An empty table gives 0, not null or an exception.
            Assert.Equal(0, bll.GetMaxID());
            int first = bll.Add(Bill("1001", 1, "N"));
            int second = bll.Add(Bill("1002", 1, "Y"));
            int third = bll.Add(Bill("1003", 2, "N"));
            int fourth = bll.Add(Bill("1004", 8, "N"));
            Assert.True(first > 0);
            // Add returns the new row id, and the ids come out consecutive in insertion order.
            Assert.Equal(new[] { first + 1, first + 2, first + 3 }, new[] { second, third, fourth });
            Assert.Equal(fourth, bll.GetMaxID());

            Model.BillInfo read = bll.GetModel(first);
            Assert.Equal("1001", read.BillNo);
            Assert.Equal(12.5m, read.YingShou);
            Assert.Equal(0.3m, read.ZhaoLing);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), read.addTime);
            Assert.Equal(second, bll.GetModel("1002").Id);
            Assert.Null(bll.GetModel("9999"));
            // Both a bill number that is absent and an id past the last one give null.
            Assert.Null(bll.GetModel(fourth + 1));

            // The upload filter picks 1001 (flag 1, N) and 1004 (flag 8, N). It skips 1002 because
            // IsSaving is Y, and 1003 because flag 2 is not in the list.
            string upload = " DataFlag IN (1,4,5,6,8) AND IsSaving='N'";
            Assert.Equal(new[] { "1001", "1004" }, bll.GetModelList(upload).Select(b => b.BillNo).OrderBy(n => n));
            read.IsSaving = "Y";
            // Marking 1001 as Y through Update takes it out of the upload set, which leaves only
            // 1004.
            Assert.True(bll.Update(read));
            Assert.Equal(new[] { "1004" }, bll.GetModelList(upload).Select(b => b.BillNo));

            // the query window's step to the previous bill
            Assert.Equal("1002", bll.GetModelList(" (DataFlag=1 OR DataFlag=4) AND id<" + fourth + " ORDER by id DESC LIMIT 1 ")[0].BillNo);
        }
    }

    [Collection("db")]
    public class SaleFlowsTests : DbTest
    {
        /// <summary>
        /// SaleMoney is always 2.5 times the quantity, so the line with quantity 2 carries 5.
        /// </summary>
        private static Model.SaleFlows Line(string billNo, int row, long itemId, decimal qty) => new Model.SaleFlows { BillNo = billNo, RowNo = row, ItemId = itemId, ItemName = "品" + itemId, goods_sku_code = "S" + itemId, OriginalPrice = 3m, SalePrice = 2.5m, SaleQty = qty, SaleMoney = 2.5m * qty, DeductValue = 0.5m, ZheKou = "0.5", Specification = "9", TenantId = 3 };

        [Fact]
        public void LinesAreAddedListedCountedDeletedAndRankedAsTopSellers()
        {
            BLL.Items items = new BLL.Items();
            SortedList sql = NewBatch();
            sql = items.AddSqlSortedList(sql, new Model.Items { Id = 1, Code = "A1", ShortName = "可乐", SalePrice = 3m, UnitId = 9, UnitName = "瓶", ImagePath = "downimg\\a.png" });
            sql = items.AddSqlSortedList(sql, new Model.Items { Id = 2, Code = "B2", ShortName = "面包", SalePrice = 5m, UnitId = 9, UnitName = "个" });
            items.AddSqlTran(sql);
            BLL.ItemPrice prices = new BLL.ItemPrice();
            // Goods 1 gets a unit-9 price row whose name 听 and price 2.8 differ from the item's
            // own 瓶 and 3. Goods 2 gets no price row.
            prices.AddSqlTran(prices.AddSqlSortedList(NewBatch(), new Model.ItemPrice { seller_id = 3, goods_id = 1, sale_unit_id = 9, sale_unit_name = "听", sale_price = 2.8m }));

            BLL.SaleFlows bll = new BLL.SaleFlows();
            // An empty string counts every row.
            Assert.Equal(0, bll.GetRecordCount(""));
            Assert.True(bll.Add(Line("A", 1, 2, 1)));
            Assert.True(bll.Add(Line("A", 2, 1, 2)));
            Assert.True(bll.Add(Line("B", 1, 1, 3)));
            Assert.Equal(3, bll.GetRecordCount(""));

            // the columns the bill query window reads
            DataRow row = bll.GetList(" BillNo='A'").Tables[0].Select("RowNo=2")[0];
            Assert.Equal("S1", row["goods_sku_code"].ToString());
            Assert.Equal("品1", row["ItemName"].ToString());
            Assert.Equal(3m, decimal.Parse(row["OriginalPrice"].ToString()));
            Assert.Equal(2.5m, decimal.Parse(row["SalePrice"].ToString()));
            Assert.Equal(5m, decimal.Parse(row["SaleMoney"].ToString()));
            Assert.Equal(0.5m, decimal.Parse(row["DeductValue"].ToString()));
            Assert.Equal(2m, decimal.Parse(row["SaleQty"].ToString()));
            Assert.Equal("0.5", row["ZheKou"].ToString());

            List<Model.SaleFlows> lines = bll.GetModelList(" BillNo='A' ");
            Assert.Equal(2, lines.Count);
            Model.SaleFlows line = lines.Single(l => l.RowNo == 2);
            Assert.Equal(1, line.ItemId);
            Assert.Equal("9", line.Specification);
            Assert.Equal(0.5m, line.DeductValue);

            // the best seller first, priced and named from its sale unit
            DataTable top = bll.GetTopList().Tables[0];
            Assert.Equal(2, top.Rows.Count);
            Assert.Equal("A1", top.Rows[0]["Code"].ToString());
            Assert.Equal("可乐", top.Rows[0]["ShortName"].ToString());
            Assert.Equal(2.8m, decimal.Parse(top.Rows[0]["SalePrice1"].ToString()));
            Assert.Equal("听", top.Rows[0]["UnitName1"].ToString());
            Assert.Equal("downimg\\a.png", top.Rows[0]["ImagePath1"].ToString());
            Assert.Equal("个", top.Rows[1]["UnitName1"].ToString());

            // DeleteWhere removes both lines of bill A and leaves bill B's single line.
            Assert.True(bll.DeleteWhere(" BillNo='A'"));
            Assert.Equal(1, bll.GetRecordCount(""));
            Assert.Equal("B", bll.GetModelList("")[0].BillNo);
        }
    }

    [Collection("db")]
    public class PaymentFlowsAndLogTests : DbTest
    {
        [Fact]
        public void PayFlowsAreFoundByBillNumberAndBillId()
        {
            BLL.OffPayFlows bll = new BLL.OffPayFlows();
            // In these rows PaymentName carries the bill number, and the first lookup filters on
            // it. The last lookup finds the same kind of rows by BillInfoId.
            Assert.True(bll.Add(new Model.OffPayFlows { PaymentName = "1001", BillInfoId = 1, RowNo = 1, PaymentCode = "Xianjin", PayAmt = 5m, PayCardNo = "" }));
            Assert.True(bll.Add(new Model.OffPayFlows { PaymentName = "1001", BillInfoId = 1, RowNo = 2, PaymentCode = "Card", PayAmt = 4.7m, PayCardNo = "8800" }));
            Assert.True(bll.Add(new Model.OffPayFlows { PaymentName = "1002", BillInfoId = 2, RowNo = 1, PaymentCode = "WeiXin", PayAmt = 1m }));
            List<Model.OffPayFlows> flows = bll.GetModelList(" PaymentName ='1001'");
            Assert.Equal(new[] { "Xianjin", "Card" }, flows.OrderBy(f => f.RowNo).Select(f => f.PaymentCode));
            Assert.Equal(4.7m, flows.Single(f => f.RowNo == 2).PayAmt);
            Assert.Equal("WeiXin", bll.GetModelList(" BillInfoId=2").Single().PaymentCode);
        }

        [Fact]
        public void UnsentLogsAreFoundAndUpdatedAsSent()
        {
            BLL.PosLog bll = new BLL.PosLog();
            Assert.True(bll.Add(new Model.PosLog { action_content = "登录", off = 1, seller_id = 3, create_time = DateTime.Now }));
            Assert.True(bll.Add(new Model.PosLog { action_content = "交班", off = 1 }));
            Assert.True(bll.Add(new Model.PosLog { action_content = "旧", off = 0 }));
            // off=1 selects the two rows added with off 1. Setting one of them to 0 and updating
            // leaves only the other.
            List<Model.PosLog> unsent = bll.GetModelList(" off=1");
            Assert.Equal(2, unsent.Count);
            unsent[0].off = 0;
            Assert.True(bll.Update(unsent[0]));
            Assert.Equal(unsent[1].action_content, bll.GetModelList(" off=1").Single().action_content);
        }

        [Fact]
        public void MemberCardBalanceIsUpdatedAndSpendRecorded()
        {
            // The card row is inserted with parameterized SQL, with card number 8800123 and a
            // balance of 50.
            DbHelperSQLite.ExecuteSql("insert into MemberCard(cardno,mobile,type,money,staus) values(@cardno,'13800000000',1,@money,1)",
                new System.Data.SQLite.SQLiteParameter("@cardno", 8800123L), new System.Data.SQLite.SQLiteParameter("@money", 50m));
            BLL.MemberCard bll = new BLL.MemberCard();
            // GetModel takes a card number, so 1 finds nothing while 8800123 finds the inserted
            // row.
            Assert.Null(bll.GetModel(1));
            Model.MemberCard card = bll.GetModel(8800123);
            Assert.Equal(50m, card.money);
            card.money = card.money - 12.3m;
            Assert.True(bll.Update(card));
            // 50 less 12.3 reads back exactly as 37.7, so the balance round-trips as a decimal
            // without rounding drift. The mobile number is untouched by Update.
            Assert.Equal(37.7m, bll.GetModel(8800123).money);
            Assert.Equal("13800000000", bll.GetModel(8800123).mobile);

            Assert.True(new BLL.MemberCardRecord().Add(new Model.MemberCardRecord { cardno = 8800123, money = 12.3m, type = 2, times = DateTime.Now }));
            // One record of type 2 for the card means Add wrote exactly one spend row.
            Assert.Equal(1, Convert.ToInt32(DbHelperSQLite.GetSingle("select count(1) from MemberCardRecord where cardno=8800123 and type=2")));
        }
    }

    [Collection("db")]
    public class SchemaUpgradeTests : DbTest
    {
        /// <summary>
        /// The base constructor is told not to run start-up, so the tables are seen in their first
        /// shape before StartUp adds columns.
        /// </summary>
        public SchemaUpgradeTests() : base(startUp: false) { }

        private static List<string> Columns(string table) =>
            DbHelperSQLite.Query("PRAGMA table_info(" + table + ")").Tables[0].Rows.Cast<DataRow>().Select(r => r["name"].ToString()).ToList();

        [Fact]
        public void AddFiledMethodsAddTheirColumnsOnceAndASecondStartChangesNothing()
        {
            string[] tables = { "BillInfo", "SaleFlows", "Payments", "Operators", "ItemPrice" };
            // These columns are absent before StartUp, so the later Contains checks prove that
            // StartUp added them.
            Assert.DoesNotContain("OrderNum", Columns("BillInfo"));
            Assert.DoesNotContain("is_weight", Columns("ItemPrice"));
            StartUp();
            Dictionary<string, List<string>> after = tables.ToDictionary(t => t, Columns);
            Assert.Contains("addTime", after["BillInfo"]);
            Assert.Contains("OrderNum", after["BillInfo"]);
            Assert.Contains("ZheKou", after["SaleFlows"]);
            Assert.Contains("OrderNum", after["SaleFlows"]);
            Assert.Contains("PayImg", after["Payments"]);
            Assert.Contains("LoginTime", after["Operators"]);
            Assert.Contains("sku_code", after["ItemPrice"]);
            Assert.Contains("is_weight", after["ItemPrice"]);
            // A second StartUp must leave every listed table with the same columns in the same
            // order: each column is added only when it is missing, and existing ones cause no
            // error.
            StartUp();
            foreach (string t in tables) Assert.Equal(after[t], Columns(t));
        }
    }
}
