CREATE TABLE 'TBBookingList' (
  'BookingID' TEXT COLLATE NOCASE,
  'MenuID' INTEGER,
  'Counts' NUMERIC,
  'Remark' TEXT COLLATE NOCASE,
  'InDate' DATETIME,
  'InUser' TEXT COLLATE NOCASE
);

CREATE TABLE 'TBBookingMain' (
  'BookingID' TEXT COLLATE NOCASE,
  'CheckInFlag' INTEGER,
  'GuestName' TEXT COLLATE NOCASE,
  'GuestCount' INTEGER,
  'Tel' TEXT COLLATE NOCASE,
  'StrTime' DATETIME,
  'OrderID' TEXT COLLATE NOCASE,
  'EndTime' DATETIME,
  'BookingFlag' INTEGER,
  'Deposit' NUMERIC,
  'Tables' TEXT COLLATE NOCASE,
  'Adds' TEXT COLLATE NOCASE,
  'Remark' TEXT COLLATE NOCASE,
  'InDate' DATETIME,
  'InUser' TEXT COLLATE NOCASE,
  PRIMARY KEY ('BookingID')
);

CREATE TABLE 'TBCardBusiness' (
  'MenberID' TEXT COLLATE NOCASE,
  'OrderID' TEXT COLLATE NOCASE,
  'CardID' TEXT COLLATE NOCASE,
  'ShopName' TEXT COLLATE NOCASE,
  'Flag' INTEGER,
  'AmountInOut' NUMERIC,
  'AmountService' NUMERIC,
  'InputID' TEXT COLLATE NOCASE,
  'AmountConsum' NUMERIC,
  'AmountMoney' NUMERIC,
  'AmountPoint' NUMERIC,
  'GoodsID' TEXT COLLATE NOCASE,
  'GoodsNum' NUMERIC,
  'MinusPoint' NUMERIC,
  'MenberIDMobile' TEXT COLLATE NOCASE,
  'CardIDMobile' TEXT COLLATE NOCASE,
  'AmountMobile' NUMERIC,
  'AmountBalance' NUMERIC,
  'PointBalance' NUMERIC,
  'NewCardID' TEXT COLLATE NOCASE,
  'InDate' DATETIME,
  'InUser' TEXT COLLATE NOCASE,
  'UserName0' TEXT COLLATE NOCASE,
  'UserName1' TEXT COLLATE NOCASE,
  'DownDate' TEXT COLLATE NOCASE
);

CREATE TABLE 'TBCheckIn' (
  'InputID' char(12) COLLATE NOCASE,
  'CheckInFlag' INTEGER,
  'TableID' TEXT COLLATE NOCASE,
  'GuestCount' INTEGER,
  'GuestName' TEXT COLLATE NOCASE,
  'StrTime' DATETIME,
  'StrWorkTime' TEXT COLLATE NOCASE,
  'StrUserID' TEXT COLLATE NOCASE,
  'StrPlaceID' TEXT COLLATE NOCASE,
  'StrCounterID' INTEGER,
  'StrOrderID' TEXT COLLATE NOCASE,
  'GroupID' TEXT COLLATE NOCASE,
  'ConsumPrice' NUMERIC,
  'BaseConsume' NUMERIC,
  'Service' NUMERIC,
  'Rate' NUMERIC,
  'SumShould' NUMERIC,
  'CardDisCount' NUMERIC,
  'DisCountType' TEXT COLLATE NOCASE,
  'DisCountCard' TEXT COLLATE NOCASE,
  'PointCard' TEXT COLLATE NOCASE,
  'PointNum' NUMERIC,
  'SuiyiDisCount' NUMERIC,
  'DJDisCount' NUMERIC,
  'ReceivedCard' NUMERIC,
  'MenberID' TEXT COLLATE NOCASE,
  'CardID' TEXT COLLATE NOCASE,
  'ReceivedTicket' NUMERIC,
  'ReceivedIC' NUMERIC,
  'ICCardNO' TEXT COLLATE NOCASE,
  'ReceivedCredit' NUMERIC,
  'CompanyID' TEXT COLLATE NOCASE,
  'IsSettle' INTEGER,
  'SettleType' INTEGER,
  'ReceivedCash' NUMERIC,
  'SumCost' NUMERIC,
  'MPrice' NUMERIC,
  'Memos' TEXT COLLATE NOCASE,
  'EndTime' DATETIME,
  'EndWorkTime' TEXT COLLATE NOCASE,
  'EndUserID' TEXT COLLATE NOCASE,
  'EndPlaceID' TEXT COLLATE NOCASE,
  'EndCounterID' INTEGER,
  'EndOrderID' TEXT COLLATE NOCASE,
  'Invoice' NUMERIC,
  PRIMARY KEY ('InputID')
);

CREATE TABLE 'TBClientList' (
  'TableID' TEXT COLLATE NOCASE,
  'IP' TEXT COLLATE NOCASE,
  'State' INTEGER,
  PRIMARY KEY ('TableID')
);

CREATE TABLE 'TBComboList' (
  'ListName' TEXT COLLATE NOCASE,
  'ItemValue' TEXT COLLATE NOCASE,
  'ItemText0' TEXT COLLATE NOCASE,
  'ItemText1' TEXT COLLATE NOCASE,
  'ItemSort' INTEGER,
  PRIMARY KEY ('ListName', 'ItemSort', 'ItemValue')
);

CREATE TABLE 'TBConsumList' (
  'InputID' char(12) NOT NULL COLLATE NOCASE,
  'OrderNo' integer NOT NULL,
  'MenuID' integer,
  'SPrice' numeric,
  'CPrice' numeric,
  'MPrice' numeric,
  'Rate' numeric,
  'BuyTime' datetime,
  'BuyFlag' integer,
  'TargetID' char(12) COLLATE NOCASE,
  'BuyType' integer,
  'Counts' numeric,
  'CountFlag' integer,
  'States' integer,
  'InUser' char(4) COLLATE NOCASE,
  'TerminalID' integer,
  'Memos' nvarchar(200) COLLATE NOCASE,
  'PlaceID' char(2) COLLATE NOCASE,
  'MenuType' INTEGER,
  'UnitID' integer,
  'ClassID' integer,
  PRIMARY KEY ('InputID', 'OrderNo')
);

CREATE TABLE 'TBCreditCompany' (
  'CompanyID' TEXT COLLATE NOCASE,
  'CompanyName0' TEXT COLLATE NOCASE,
  'CompanyName1' TEXT COLLATE NOCASE,
  'Contact0' TEXT COLLATE NOCASE,
  'Contact1' TEXT COLLATE NOCASE,
  'Tel' TEXT COLLATE NOCASE,
  'QueryID' TEXT COLLATE NOCASE,
  'MaxMoney' NUMERIC,
  'Amount' NUMERIC,
  'CreditAmount' NUMERIC,
  'UseYn' INTEGER,
  'States' TEXT COLLATE NOCASE,
  PRIMARY KEY ('CompanyID')
);

CREATE TABLE 'TBCreditList' (
  'CompanyID' TEXT COLLATE NOCASE,
  'OrderID' TEXT COLLATE NOCASE,
  'InputID' TEXT COLLATE NOCASE,
  'Amount' NUMERIC,
  'CreditAmount' NUMERIC,
  'BalanceAmount' NUMERIC,
  'InDate' DATETIME,
  'InUser' TEXT COLLATE NOCASE,
  'UserName0' TEXT COLLATE NOCASE,
  'UserName1' TEXT COLLATE NOCASE,
  'DownDate' TEXT COLLATE NOCASE
);

CREATE TABLE 'TBDelivery' (
  'DeliveryID' TEXT COLLATE NOCASE,
  'Name0' TEXT COLLATE NOCASE,
  'Name1' TEXT COLLATE NOCASE,
  'Prints' TEXT COLLATE NOCASE,
  PRIMARY KEY ('DeliveryID')
);

CREATE TABLE 'TBDiscountRange' (
  'DiscountID' INTEGER,
  'ClassID' INTEGER,
  'DiscountValue' NUMERIC
);

CREATE TABLE 'TBDiscountType' (
  'DiscountID' integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  'DiscountName0' nvarchar(30) COLLATE NOCASE,
  'DiscountName1' nvarchar(30) COLLATE NOCASE,
  'DiscountValue' numeric,
  'DiscountFlag' integer,
  'Monday' INTEGER,
  'Tuesday' INTEGER,
  'Wednesday' INTEGER,
  'Thursday' INTEGER,
  'Friday' INTEGER,
  'Saturday' INTEGER,
  'Sunday' INTEGER,
  'StrDate' char(4) COLLATE NOCASE,
  'EndDate' char(4) COLLATE NOCASE,
  'OrderID' integer,
  'IsDefault' INTEGER,
  'UseYn' integer
);

CREATE TABLE 'TBEndConsumList' (
  'InputID' char(12) NOT NULL COLLATE NOCASE,
  'OrderNo' integer NOT NULL,
  'MenuID' integer,
  'SPrice' numeric,
  'ZPrice' numeric,
  'CPrice' numeric,
  'MPrice' numeric,
  'Rate' numeric,
  'BuyTime' datetime,
  'BuyFlag' integer,
  'TargetID' char(12) COLLATE NOCASE,
  'BuyType' integer,
  'Counts' numeric,
  'CountFlag' integer,
  'InUser' char(4) COLLATE NOCASE,
  'TerminalID' integer,
  'Memos' nvarchar(200) COLLATE NOCASE,
  'PlaceID' char(2) COLLATE NOCASE,
  'MenuType' INTEGER,
  'UnitID' integer,
  'ClassID' integer,
  'SettleType' integer,
  PRIMARY KEY ('InputID', 'OrderNo')
);

CREATE TABLE 'TBGetPoint' (
  'GoodsID' TEXT COLLATE NOCASE,
  'GoodsName0' TEXT COLLATE NOCASE,
  'GoodsName1' TEXT COLLATE NOCASE,
  'MinusPoint' NUMERIC,
  'MaxNum' NUMERIC,
  PRIMARY KEY ('GoodsID')
);

CREATE TABLE 'TBLanguage' (
  'FormID' TEXT COLLATE NOCASE,
  'ControlType' TEXT COLLATE NOCASE,
  'ControlName' TEXT COLLATE NOCASE,
  'ColName' TEXT COLLATE NOCASE,
  'ControlText' TEXT COLLATE NOCASE,
  'ControlText1' TEXT COLLATE NOCASE
);

CREATE TABLE 'TBManifest' (
  'ManifestID' TEXT COLLATE NOCASE,
  'SupplierID' TEXT COLLATE NOCASE,
  'Receivables' NUMERIC,
  'Receiving' NUMERIC,
  'Payables' NUMERIC,
  'Paid' NUMERIC,
  'InDepot' TEXT COLLATE NOCASE,
  'OutDepot' TEXT COLLATE NOCASE,
  'Remark' TEXT COLLATE NOCASE,
  'InUser' TEXT COLLATE NOCASE,
  'InDate' DATETIME,
  PRIMARY KEY ('ManifestID')
);

CREATE TABLE 'TBManifestList' (
  'ManifestID' TEXT COLLATE NOCASE,
  'MenuID' INTEGER,
  'SPrice' NUMERIC,
  'Amount' NUMERIC,
  'Price' NUMERIC,
  'InUser' TEXT COLLATE NOCASE,
  'InDate' DATETIME,
  PRIMARY KEY ('ManifestID', 'MenuID')
);

CREATE TABLE 'TBMenberInfo' (
  'MenberID' TEXT COLLATE NOCASE,
  'MenberName0' TEXT COLLATE NOCASE,
  'MenberName1' TEXT COLLATE NOCASE,
  'CardID' TEXT COLLATE NOCASE,
  'MenberTypeID' INTEGER,
  'PassWord' TEXT COLLATE NOCASE,
  'Sex' TEXT COLLATE NOCASE,
  'Birthday' TEXT COLLATE NOCASE,
  'phone' TEXT COLLATE NOCASE,
  'Point' NUMERIC,
  'Amount' NUMERIC,
  'IsUse' TEXT COLLATE NOCASE,
  'EndDate' TEXT COLLATE NOCASE,
  'States' TEXT COLLATE NOCASE,
  'InDate' DATETIME,
  'InUser' TEXT COLLATE NOCASE,
  'sid' TEXT COLLATE NOCASE,
  PRIMARY KEY ('MenberID')
);

CREATE TABLE 'TBMenberType' (
  'MenberTypeID' integer PRIMARY KEY AUTOINCREMENT NOT NULL,
  'MenberTypeName0' nvarchar(20) COLLATE NOCASE,
  'MenberTypeName1' nvarchar(20) COLLATE NOCASE,
  'IsPoint' numeric,
  'DefaultPoint' numeric,
  'IsDiscount' integer,
  'IsDeposit' INTEGER
);

CREATE TABLE 'TBMenuClass' (
  'ClassID' INTEGER PRIMARY KEY AUTOINCREMENT,
  'ClassName0' TEXT COLLATE NOCASE,
  'ClassName1' TEXT COLLATE NOCASE,
  'ParentID' INTEGER,
  'Flag' INTEGER,
  'OrderID' INTEGER,
  'UseYn' INTEGER
);

CREATE TABLE 'TBMenuCompose' (
  'MenuID' INTEGER,
  'SubMenuID' INTEGER,
  'Nums' NUMERIC,
  PRIMARY KEY ('MenuID', 'SubMenuID')
);

CREATE TABLE 'TBMenuGoods' (
  'MenuID' INTEGER,
  'GoodsID' INTEGER,
  'Nums' NUMERIC,
  PRIMARY KEY ('MenuID', 'GoodsID')
);

CREATE TABLE 'TBMenuList' (
  'MenuID' INTEGER NOT NULL,
  'MenuName0' TEXT(30),
  'MenuName1' TEXT(30),
  'QueryID' TEXT(20),
  'MenuImage' BLOB,
  'ClassID' INTEGER,
  'UnitID' INTEGER,
  'SPrice' REAL(18,2),
  'CPrice' REAL(18,2),
  'MPrice' REAL(18,2),
  'Discount' INTEGER,
  'Rate' REAL(18,2),
  'OrderID' INTEGER,
  'RemarkName0' TEXT(200),
  'RemarkName1' TEXT(200),
  'IsSale' INTEGER,
  'PlaceID' TEXT(20),
  'IsCompo' INTEGER,
  'IsStock' INTEGER,
  'AlarmStock' REAL(18,2),
  'IsDiscount' INTEGER,
  'IsStop' INTEGER,
  'IsSeason' INTEGER,
  'IsService' INTEGER,
  'IsMCount' INTEGER,
  'IsShowClient' INTEGER,
  'UseYn' INTEGER,
  'Stock' REAL(18,2),
  'IsHotMenu' INTEGER,
  PRIMARY KEY ('MenuID')
);

CREATE TABLE 'TBMessageBox' (
  'ID' INTEGER,
  'Message' TEXT COLLATE NOCASE,
  'Message1' TEXT COLLATE NOCASE,
  PRIMARY KEY ('ID')
);

CREATE TABLE 'TBOrderList' (
  'OrderID' TEXT COLLATE NOCASE,
  'StartTime' TEXT COLLATE NOCASE,
  'EndTime' TEXT COLLATE NOCASE,
  PRIMARY KEY ('OrderID')
);

CREATE TABLE 'TBPlace' (
  'PlaceID' char(2) NOT NULL COLLATE NOCASE,
  'PlaceName0' nvarchar(20) COLLATE NOCASE,
  'PlaceName1' nvarchar(20) COLLATE NOCASE,
  'IsFront' INTEGER,
  'IsStock' INTEGER,
  'IsConsume' INTEGER,
  'Print0' nvarchar(100) COLLATE NOCASE,
  'DeliveryID' varchar(4) COLLATE NOCASE,
  'OrderID' integer,
  PRIMARY KEY ('PlaceID')
);

CREATE TABLE 'TBPlaceGoods' (
  'PlaceID' char(2) NOT NULL COLLATE NOCASE,
  'MenuID' integer NOT NULL,
  'IsSale' INTEGER,
  'Stock' REAL(18,2),
  'AlarmStock' numeric DEFAULT 0,
  'OrderID' integer,
  PRIMARY KEY ('PlaceID', 'MenuID')
);

CREATE TABLE 'TBPrint' (
  'PrintID' TEXT COLLATE NOCASE,
  'PrintName' TEXT COLLATE NOCASE,
  PRIMARY KEY ('PrintID')
);

CREATE TABLE 'TBProgram' (
  'SystemFlag' INTEGER,
  'MenuTire' char(6) COLLATE NOCASE,
  'MenuTitle0' TEXT COLLATE NOCASE,
  'MenuTitle1' TEXT COLLATE NOCASE,
  'MenuPath' TEXT COLLATE NOCASE,
  'Keys' TEXT COLLATE NOCASE,
  'UseYn' INTEGER,
  PRIMARY KEY ('MenuTire')
);

CREATE TABLE 'TBRemark' (
  'RemarkID' INTEGER PRIMARY KEY AUTOINCREMENT,
  'RemarkType' INTEGER,
  'RemarkName0' TEXT COLLATE NOCASE,
  'RemarkName1' TEXT COLLATE NOCASE,
  'QueryID' TEXT COLLATE NOCASE
);

CREATE TABLE 'TBServiceRing' (
  'RingID' TEXT COLLATE NOCASE,
  'RingName0' TEXT COLLATE NOCASE,
  'RingName1' TEXT COLLATE NOCASE,
  PRIMARY KEY ('RingID')
);

CREATE TABLE 'TBSupplier' (
  'SupplierID' TEXT COLLATE NOCASE,
  'SupplierName0' TEXT COLLATE NOCASE,
  'SupplierName1' TEXT COLLATE NOCASE,
  PRIMARY KEY ('SupplierID')
);

CREATE TABLE 'TBSystemConfig' (
  'ShopID' char(3) COLLATE NOCASE,
  'ShopName' nvarchar(20) COLLATE NOCASE,
  'Phone' varchar(20) COLLATE NOCASE,
  'Address' nvarchar(50) COLLATE NOCASE,
  'IsChain' integer,
  'ServerIP' varchar(20) COLLATE NOCASE,
  'VpnID' varchar(20) COLLATE NOCASE,
  'VpnPW' varchar(20) COLLATE NOCASE,
  'IsPoint' integer,
  'IsCoupon' integer,
  'IsPointSettle' integer,
  'WriteCardID' integer,
  'IsRounding' integer,
  'CounterPrintWidth' integer,
  'CookPrintWidth' integer,
  'PrintPage0' integer,
  'PrintBack' integer,
  'PrintPage1' integer,
  'PrintType1' integer,
  'IsPrintSend' integer,
  'PrintType2' integer,
  'IsUsePos' integer,
  'IsUseTouch' integer,
  'LoginImage' BLOB,
  'MenuImage' BLOB,
  'SysImage' BLOB,
  'IsDirectly' integer,
  'PrintNumType' integer,
  'StockSale' integer,
  'PrintCook' integer,
  'PrintTag' integer,
  'SysVersion' Varchar(20),
  'BaseVersion' Varchar(20),
  'MemverVersion' Varchar(20),
  'kexian' int
);

CREATE TABLE 'TBTableArea' (
  'AreaID' INTEGER PRIMARY KEY AUTOINCREMENT,
  'AreaName0' TEXT COLLATE NOCASE,
  'AreaName1' TEXT COLLATE NOCASE,
  'OrderID' INTEGER,
  'PlaceID' TEXT COLLATE NOCASE
);

CREATE TABLE 'TBTableChange' (
  'FromTable' TEXT COLLATE NOCASE,
  'ToTable' TEXT COLLATE NOCASE,
  'InputID' TEXT COLLATE NOCASE,
  'UserID' TEXT COLLATE NOCASE,
  'InDate' DATETIME
);

CREATE TABLE 'TBTableList' (
  'TableID' TEXT COLLATE NOCASE,
  'TableName0' TEXT COLLATE NOCASE,
  'TableName1' TEXT COLLATE NOCASE,
  'AreaID' INTEGER,
  'TableType' INTEGER,
  'TableState' INTEGER,
  'InputID' TEXT COLLATE NOCASE,
  'BookingID' TEXT COLLATE NOCASE,
  'Amount' NUMERIC,
  'Deposit' NUMERIC,
  'OrderID' INTEGER,
  'CheckInTime' DATETIME,
  'UserID' TEXT COLLATE NOCASE,
  PRIMARY KEY ('TableID')
);

CREATE TABLE 'TBTableType' (
  'TypeID' INTEGER,
  'TypeName0' TEXT COLLATE NOCASE,
  'TypeName1' TEXT COLLATE NOCASE,
  'OpenType' INTEGER,
  'BaseConsume' NUMERIC,
  'Service' NUMERIC,
  PRIMARY KEY ('TypeID')
);

CREATE TABLE 'TBTakeAway' (
  'Tel' TEXT COLLATE NOCASE,
  'Adds' TEXT COLLATE NOCASE,
  'Price' NUMERIC,
  'Counts' NUMERIC,
  PRIMARY KEY ('Tel')
);

CREATE TABLE 'TBTouch' (
  'MainID' TEXT COLLATE NOCASE,
  'TableID' TEXT COLLATE NOCASE,
  'TableIDOld' TEXT COLLATE NOCASE,
  'Counts' NUMERIC,
  'Flag' INTEGER,
  'Message' TEXT COLLATE NOCASE,
  PRIMARY KEY ('MainID')
);

CREATE TABLE 'TBTouchAddConsum' (
  'MainID' TEXT COLLATE NOCASE
);

CREATE TABLE 'TBUnit' (
  'UnitID' INTEGER,
  'UnitName0' TEXT COLLATE NOCASE,
  'UnitName1' TEXT COLLATE NOCASE,
  'UseYn' INTEGER,
  PRIMARY KEY ('UnitID')
);

CREATE TABLE 'TBUserInfo' (
  'UserID' char(4) COLLATE NOCASE,
  'UserName0' TEXT COLLATE NOCASE,
  'UserName1' TEXT COLLATE NOCASE,
  'PassWord' TEXT COLLATE NOCASE,
  'Sex' TEXT COLLATE NOCASE,
  'BirthDay' TEXT COLLATE NOCASE,
  'IdentityCard' TEXT COLLATE NOCASE,
  'Telephone' TEXT COLLATE NOCASE,
  'QueryID' TEXT COLLATE NOCASE,
  'Address' TEXT COLLATE NOCASE,
  'PlaceID' TEXT COLLATE NOCASE,
  'Weges' NUMERIC,
  'BusinessRange' INTEGER,
  'UseYN' INTEGER,
  'Indate' DATETIME,
  'InUserID' TEXT COLLATE NOCASE,
  PRIMARY KEY ('UserID')
);

CREATE TABLE 'TBUserPower' (
  'UserID' TEXT COLLATE NOCASE,
  'MenuTire' char(6) COLLATE NOCASE,
  PRIMARY KEY ('UserID', 'MenuTire')
);

CREATE TABLE 'TBWaimaiList' (
  'guid' Varchar(50) NOT NULL COLLATE NOCASE,
  'InputID' char(12) NOT NULL,
  'Tel' Varchar(50),
  'Adds' Nvarchar(100),
  'states' integer,
  'memos' Nvarchar(200),
  'paotuiNM' Nvarchar(20),
  'paotuiTel' Varchar(50),
  'openID' Varchar(50),
  'inDate' datetime,
  'uDate' datetime,
  PRIMARY KEY ('guid')
);

CREATE TABLE 'TBWaiterBonus' (
  'UserID' TEXT COLLATE NOCASE,
  'InputID' TEXT COLLATE NOCASE,
  'Service' NUMERIC
);

-- Seed: only what the program needs and no screen of its own enters.

-- One config row. SysVersion 1.0.4.2 is the version DBUpdate leaves, so it runs no step on a new
-- file. IsUseTouch 1 opens MainT. SysImage stays NULL: no licence is stored. PrintCook and PrintTag 1:
-- a takeaway order prints its kitchen slips and its bill.
INSERT INTO TBSystemConfig (ShopID,ShopName,Phone,Address,IsChain,ServerIP,VpnID,VpnPW,IsPoint,IsCoupon,
  IsPointSettle,WriteCardID,IsRounding,CounterPrintWidth,CookPrintWidth,PrintPage0,PrintBack,PrintPage1,
  PrintType1,IsPrintSend,PrintType2,IsUsePos,IsUseTouch,LoginImage,MenuImage,SysImage,IsDirectly,
  PrintNumType,StockSale,PrintCook,PrintTag,SysVersion,BaseVersion,MemverVersion,kexian)
VALUES ('1','本店','','',0,'','','',0,0,
  0,0,0,0,0,1,0,1,
  0,1,0,0,1,NULL,NULL,NULL,0,
  0,0,1,1,'1.0.4.2','','',0);

-- Built-in administrator; the login screens show the default password 0000.
INSERT INTO TBUserInfo (UserID,UserName0,UserName1,PassWord,Sex,BirthDay,IdentityCard,Telephone,QueryID,
  Address,PlaceID,Weges,BusinessRange,UseYN,Indate,InUserID)
VALUES ('0000','管理员','관리자','0000','0','','','','GLY','','01',0,3,0,'2010-01-01 00:00:00','0000');

-- Front place named by App.config PlaceID; Print0 '0' = local printer, DeliveryID '0' = none.
INSERT INTO TBPlace (PlaceID,PlaceName0,PlaceName1,IsFront,IsStock,IsConsume,Print0,DeliveryID,OrderID)
VALUES ('01','前台','카운터',1,1,1,'本地打印','0',1);

-- Place 00 (营业部 in UserS): the place GoodsS gives its dishes and the keyboard Login its PLACE_ID. Its dishes are
-- stored, printed and sold out (沽清) there. The stock forms list it themselves as 总仓库 (IsStock 0 here) and keep
-- its stock in TBMenuList.Stock; the order and checkout forms change its TBPlaceGoods rows: the triggers keep the
-- two the same.
INSERT INTO TBPlace (PlaceID,PlaceName0,PlaceName1,IsFront,IsStock,IsConsume,Print0,DeliveryID,OrderID)
VALUES ('00','营业部','영업부',0,0,1,'本地打印','0',0);
CREATE TRIGGER PlaceGoodsStock00 AFTER UPDATE OF Stock ON TBPlaceGoods WHEN NEW.PlaceID='00'
BEGIN UPDATE TBMenuList SET Stock=NEW.Stock WHERE MenuID=NEW.MenuID; END;
CREATE TRIGGER MenuListStock00 AFTER UPDATE OF Stock ON TBMenuList
BEGIN UPDATE TBPlaceGoods SET Stock=NEW.Stock WHERE PlaceID='00' AND MenuID=NEW.MenuID; END;

-- One supplier: purchases and returns need one, and no screen enters suppliers.
INSERT INTO TBSupplier (SupplierID,SupplierName0,SupplierName1) VALUES ('01','供货商','공급업체');

-- Built-in dish classes: 1 consumables, 2 set meals (Flag 0 = built-in, top level ParentID = ClassID).
INSERT INTO TBMenuClass (ClassID,ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn) VALUES
 (1,'消耗品','소모품',1,0,1,0),
 (2,'套餐','세트메뉴',2,0,2,0);

INSERT INTO TBUnit (UnitID,UnitName0,UnitName1,UseYn) VALUES
 (1,'份','인분',0),
 (2,'个','개',0),
 (3,'瓶','병',0),
 (4,'盘','접시',0),
 (5,'斤','근',0);

-- OpenType 0 = open the table first, pay later.
INSERT INTO TBTableType (TypeID,TypeName0,TypeName1,OpenType,BaseConsume,Service) VALUES
 (1,'普通','일반',0,0,0);

INSERT INTO TBComboList (ListName,ItemValue,ItemText0,ItemText1,ItemSort) VALUES
 ('TableState','1','可供','사용가능',1),
 ('TableState','2','占用','사용중',2),
 ('TableState','3','预定','예약',3),
 ('TableState','4','停用','사용중지',4),
 ('BuyFlag','1','点单','주문',1),
 ('BuyFlag','2','退单','반품',2),
 ('BuyFlag','3','赠送','서비스',3),
 ('BuyFlag','4','转出','이동출',4),
 ('BuyFlag','5','转入','이동입',5),
 ('BuyFlag','6','外卖','포장',6),
 ('BuyType','0','即起','즉시',1),
 ('BuyType','1','叫起','대기',2),
 ('BuyType','2','加急','긴급',3),
 ('AddConSumCMenu','1','顾客退菜','반품',1),
 ('AddConSumCMenu','2','转菜','이동',2),
 ('AddConSumCMenu','3','赠送','서비스',3),
 ('AddConSumCMenu','4','备注','비고',4),
 ('AddConSumCMenu','5','催菜','독촉',5),
 ('YesNo','1','是','예',1),
 ('YesNo','0','否','아니오',2),
 ('UseYn','0','使用','사용',1),
 ('UseYn','1','停用','사용중지',2),
 ('ExitYn','0','在职','재직',1),
 ('ExitYn','1','离职','퇴직',2),
 ('Sex','0','男','남',1),
 ('Sex','1','女','여',2),
 ('BusinessRange','0','服务员','서빙',1),
 ('BusinessRange','1','前台','카운터',2),
 ('BusinessRange','2','后台','관리',3),
 ('BusinessRange','3','前台/后台','카운터/관리',4),
 ('BusinessRange','4','服务员/前台','서빙/카운터',5),
 ('BusinessRange','5','服务员/后台','서빙/관리',6),
 ('BusinessRange','6','服务员/前台/后台','서빙/카운터/관리',7),
 ('RemarkType','0','点单备注','주문비고',1),
 ('RemarkType','1','退单原因','반품사유',2),
 ('InOutFlag','1','存款','입금',1),
 ('InOutFlag','2','取款','출금',2),
 ('JZFS','0','消费金额|现金|优惠券|会员卡|IC卡|挂账|折扣|免单|发票','소비금액|현금|쿠폰|회원카드|IC카드|외상|할인|무료|영수증',1);

-- Back-office menu: groups GG0000, items GGSS00; MenuPath is the form under TortaVo.RENRONIX.IXVELIN.
INSERT INTO TBProgram (SystemFlag,MenuTire,MenuTitle0,MenuTitle1,MenuPath,Keys,UseYn) VALUES
 (0,'010000','基础信息','기초정보','','【&B】',0),
 (0,'010100','员工信息管理','직원정보관리','BaseInfo.UserM','【&U】',0),
 (0,'010200','房台区域管理','구역관리','BaseInfo.AreaM','【&A】',0),
 (0,'010300','部门管理','부서관리','BaseInfo.PlaceS','【&D】',0),
 (0,'010400','餐台信息管理','테이블정보관리','BaseInfo.TableS','【&T】',0),
 (0,'010500','商品类别管理','상품분류관리','BaseInfo.ClassS','【&C】',0),
 (0,'010600','商品信息管理','상품정보관리','BaseInfo.GoodsM','【&G】',0),
 (0,'010700','套餐管理','세트메뉴관리','BaseInfo.SetMenuM','【&S】',0),
 (0,'010800','消耗品管理','소모품관리','BaseInfo.ConsumablesS','【&X】',0),
 (0,'010900','商品成分管理','상품성분관리','BaseInfo.SubGoodsS','【&F】',0),
 (0,'011000','点/退单备注集','주문/반품비고','BaseInfo.MoreS','【&M】',0),
 (0,'011100','服务铃管理','호출벨관리','BaseInfo.RingM','【&R】',0),
 (0,'011200','导入导出商品','상품가져오기','BaseInfo.GoodsI','【&I】',0),
 (0,'011300','终端信息管理','단말기정보관리','BaseInfo.ClientS','【&P】',0),
 (0,'020000','会员管理','회원관리','','【&M】',0),
 (0,'020100','会员类型管理','회원유형관리','Menbers.MenberTypeS','【&T】',0),
 (0,'020200','会员信息管理','회원정보관리','Menbers.MenberInfoS','【&I】',0),
 (0,'020300','会员存取款','회원입출금','Menbers.CardMoneyS','【&D】',0),
 (0,'020400','会员换卡','회원카드교체','Menbers.CardChangeM','【&C】',0),
 (0,'020500','会员转账管理','회원이체관리','Menbers.ChangeMoneyS','【&Z】',0),
 (0,'020600','积分兑换','포인트교환','Menbers.GetPointM','【&P】',0),
 (0,'020700','会员消费查询','회원소비조회','Menbers.MemberConsumM','【&Q】',0),
 (0,'030000','统计查询','통계조회','','【&Q】',0),
 (0,'030100','结帐单查询','결제내역조회','TotalCount.QueryCheckOutM','【&O】',0),
 (0,'030200','收银明细查询','수납내역조회','TotalCount.QueryMoneyM','【&Y】',0),
 (0,'040000','库存管理','재고관리','','【&S】',0),
 (0,'040100','采购进货管理','구매입고관리','StockInfo.PurchaseS','【&J】',0),
 (0,'040200','采购退货管理','구매반품관리','StockInfo.ReturnsS','【&R】',0),
 (0,'040600','综合库存查询','종합재고조회','StockInfo.TotalStockM','【&T】',0),
 (0,'040700','库存报警查询','재고경보조회','StockInfo.AlarmStockM','【&A】',0),
 (0,'070000','微信管理','웨쳇관리','','【&W】',0),
 (0,'070100','发布招聘','채용공고','Wang.JopM','【&J】',0),
 (0,'070400','微信管理员注册','웨쳇관리자설정','Wang.Weixin','【&W】',0),
 (0,'080000','系统管理','시스템관리','','【&Y】',0),
 (0,'080100','系统语言设定','시스템언어설정','Systems.frmLanguage','【&L】',0),
 (0,'080200','密码管理','비빌번호수정','Systems.frmPassword','【&P】',0),
 (0,'090000','关于','정보','','【&H】',0);

-- User 0000 holds every menu item (items only, as UserS stores them).
INSERT INTO TBUserPower (UserID,MenuTire)
SELECT '0000',MenuTire FROM TBProgram WHERE SUBSTR(MenuTire,3,4)<>'0000';
