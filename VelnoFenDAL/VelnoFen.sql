-- VelnoFen 本地数据库结构 (SQLite)
-- Run by Common.DbHelperSQLite when the database file does not exist yet.
-- Columns added later by the AddFiled* methods at every start (only where missing):
--   BillInfo.AddFiled:        WxSheetNo, addTime, YingShou, ZheKou, MoLing, ZhaoLing
--   BillInfo.AddFiledOrder:   OrderNum
--   SaleFlows.AddFiled:       goods_sku_code, ZheKou
--   SaleFlows.AddFiledorder:  OrderNum
--   Payments.AddFiled:        PayImg
--   Operators.AddFiled:       LoginTime
--   ItemPrice.AddFiled:       sku_code
--   ItemPrice.AddFiledWeight: is_weight

-- 商品资料
CREATE TABLE IF NOT EXISTS Items (
  Id INTEGER NOT NULL PRIMARY KEY,
  TenantId INTEGER,
  Code varchar(24),
  Name varchar(128),
  ShortName varchar(128),
  Mnemonic varchar(128),
  Specification varchar(128),
  UnitId INTEGER,
  UnitName varchar(32),
  CategoryId INTEGER,
  BrandId INTEGER,
  PurcPrice decimal(18,4),
  SalePrice decimal(18,4),
  VipPrice decimal(18,4),
  VipPrice2 decimal(18,4),
  VipPrice3 decimal(18,4),
  VipPrice4 decimal(18,4),
  VipPrice5 decimal(18,4),
  MinPrice decimal(18,4),
  IsDiscount varchar(1),
  ItemType varchar(1),
  PackFactor decimal(18,4),
  DeductType varchar(1),
  DeductValue decimal(18,4),
  IsStock varchar(1),
  ValidityDays INTEGER,
  Status varchar(2),
  IsSerialNo varchar(1),
  IsColorSize varchar(1),
  Description varchar(512),
  FirstWord varchar(1),
  MeasureFlag varchar(1),
  ImagePath varchar(128),
  ProductionDate datetime,
  IsScore varchar(1),
  ScoreValue INTEGER,
  goods_sku_code varchar(32)
);

-- 商品分类
CREATE TABLE IF NOT EXISTS Categories (
  Id INTEGER NOT NULL PRIMARY KEY,
  TenantId INTEGER,
  Code varchar(32),
  Name varchar(128),
  ParentId INTEGER,
  BackColor varchar(16),
  Sort INTEGER
);

-- 商品价格(销售单位)
CREATE TABLE IF NOT EXISTS ItemPrice (
  seller_id INTEGER NOT NULL,
  goods_id INTEGER NOT NULL,
  sale_unit_id INTEGER NOT NULL,
  sale_unit_name varchar(32),
  cost_price decimal(18,4),
  sale_price decimal(18,4),
  vip_price decimal(18,4),
  description varchar(512),
  sale_unit_type INTEGER,
  sale_unit_number INTEGER,
  basic_unit_id INTEGER,
  PRIMARY KEY (seller_id, goods_id, sale_unit_id)
);

-- 付款方式
CREATE TABLE IF NOT EXISTS Payments (
  Id INTEGER NOT NULL PRIMARY KEY,
  TenantId INTEGER,
  Code varchar(32),
  Name varchar(64),
  CurrencyId INTEGER,
  CurrencyCode varchar(32),
  CurrencyName varchar(32),
  CurrencyRate decimal(18,4),
  PaymentType INTEGER
);

-- 收银员
CREATE TABLE IF NOT EXISTS Operators (
  Id INTEGER NOT NULL PRIMARY KEY,
  TenantId INTEGER,
  BranchId INTEGER,
  TenantCode varchar(64),
  BranchCode varchar(64),
  Code varchar(64),
  Name varchar(64),
  EmployeeId INTEGER,
  Status varchar(8),
  IsCashier varchar(1),
  PosGrant INTEGER,
  DiscountLimit INTEGER,
  DiscountAmount decimal(18,4),
  Password varchar(64)
);

-- 系统参数
CREATE TABLE IF NOT EXISTS SysParms (
  KeyId varchar(64) NOT NULL PRIMARY KEY,
  KeyValue varchar(1024),
  Type varchar(32)
);

-- 销售单
CREATE TABLE IF NOT EXISTS BillInfo (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  TenantId INTEGER,
  BranchId INTEGER,
  DataFlag INTEGER,
  BillNo varchar(64),
  SaleWay INTEGER,
  SaleMoney decimal(18,4),
  SourceBillId INTEGER,
  SourceBillNo varchar(64),
  OperId INTEGER,
  MemberId INTEGER,
  MemberCode varchar(64),
  MemberCardNo varchar(64),
  MemberName varchar(64),
  MemberPhone varchar(32),
  Birthday varchar(32),
  AccountScore INTEGER,
  CategoryId INTEGER,
  CategoryCode varchar(64),
  CategoryName varchar(64),
  Scheme varchar(32),
  DiscountRate INTEGER,
  IsCountScore varchar(1),
  IsSaving varchar(1)
);

-- 销售流水
CREATE TABLE IF NOT EXISTS SaleFlows (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  TenantId INTEGER,
  BranchId INTEGER,
  DataFlag INTEGER,
  BillNo varchar(64),
  RowNo INTEGER,
  ItemId INTEGER,
  ItemCode varchar(64),
  ColorSizeNo varchar(64),
  OriginalPrice decimal(18,4),
  SalePrice decimal(18,4),
  SaleQty decimal(18,4),
  SaleMoney decimal(18,4),
  DiscountType INTEGER,
  DeductType varchar(1),
  DeductValue decimal(18,4),
  IsScore varchar(1),
  MemberTimesCardId INTEGER,
  ScoreValue INTEGER,
  SalesmanId INTEGER,
  SalesmanCode varchar(64),
  SalesmanAmt decimal(18,4),
  ItemName varchar(128),
  ColorSizeName varchar(64),
  IsDiscount varchar(1),
  VipPrice decimal(18,4),
  MinPrice decimal(18,4),
  Specification varchar(128),
  UnitName varchar(32),
  CategoryId INTEGER,
  BrandId INTEGER,
  BakDiscountType INTEGER,
  BakSalePrice decimal(18,4),
  BakSaleMoney decimal(18,4),
  BakDiscountType2 INTEGER,
  BakSalePrice2 decimal(18,4),
  BakSaleMoney2 decimal(18,4),
  MeasureFlag varchar(1),
  ImagePath varchar(128)
);

-- 支付流水
CREATE TABLE IF NOT EXISTS OffPayFlows (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  TenantId INTEGER,
  BranchId INTEGER,
  RowNo INTEGER,
  PayFlag INTEGER,
  PaymentId INTEGER,
  PaymentCode varchar(64),
  PaymentName varchar(64),
  CurrencyId INTEGER,
  CurrencyCode varchar(32),
  CurrencyName varchar(32),
  CurrencyRate decimal(18,4),
  PayAmt decimal(18,4),
  PayScore INTEGER,
  PayCardNo varchar(64),
  ChgAmount decimal(18,4),
  Memo varchar(256),
  BillInfoId INTEGER,
  OperDate datetime
);

-- 操作日志
CREATE TABLE IF NOT EXISTS PosLog (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  seller_id INTEGER,
  shop_id INTEGER,
  machine_code varchar(128),
  user_id INTEGER,
  action_content varchar(1024),
  type INTEGER,
  off INTEGER,
  create_time datetime
);

-- 会员卡
CREATE TABLE IF NOT EXISTS MemberCard (
  cardno INTEGER NOT NULL PRIMARY KEY,
  mobile varchar(32),
  type INTEGER,
  money decimal(18,4),
  staus INTEGER
);

-- 会员卡消费记录
CREATE TABLE IF NOT EXISTS MemberCardRecord (
  cardno INTEGER,
  money decimal(18,4),
  type INTEGER,
  times datetime
);
