-- Sample system database for the SQL Server stand-in: layouts changed since the year database, and one type of its own.
CREATE TABLE Vouchers (cCardName nvarchar(60), CardNumber nvarchar(30), AppName nvarchar(20), ItemTblName nvarchar(30), VoucherWidth int, VoucherHeight int, BodyTop int, BodyLeft int, BodyWidth int, BodyHeight int);
CREATE TABLE InvoiceItem_sal (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE InvoiceItem_salPRN (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE InvoiceItema (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE InvoiceItemaPRN (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE KCHSItem (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE KCHSItemPRN (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE VouchItem (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
INSERT INTO Vouchers VALUES
('销售发票(改)', '17', 'SA', 'InvoiceItem_sal', 900, 700, 150, 20, 850, 350),
('采购发票', '18', 'PU', 'InvoiceItema', 820, 620, 130, 20, 790, 310),
('存货核算单', '27', 'IA', 'KCHSItem', 780, 580, 115, 20, 750, 290),
('入库单', '24', 'ST', 'VouchItem', 720, 520, 105, 20, 690, 270),
('自定义单据', '99', 'ST', 'VouchItem', 600, 400, 90, 20, 580, 200);
INSERT INTO InvoiceItem_sal VALUES
('17', 1, '客户', 1, 0, 30, 25, 1, 50, 50, 5, 0, 'F1', 'F2'),
('17', 2, '数量', 1, 0, 10, 8, 4, 60, 80, 6, 0, 'F1', 'F2');
INSERT INTO InvoiceItem_salPRN VALUES
('17', 1, '客户', 1, 0, 30, 25, 1, 55, 55, 5, 0, 'F1', 'F2'),
('17', 2, '数量', 1, 0, 10, 8, 4, 65, 85, 6, 0, 'F1', 'F2');
INSERT INTO InvoiceItema VALUES
('18', 1, '供应商', 1, 0, 30, 25, 1, 50, 50, 5, 0, 'F1', 'F2');
INSERT INTO InvoiceItemaPRN VALUES
('18', 1, '供应商', 1, 0, 30, 25, 1, 55, 55, 5, 0, 'F1', 'F2');
INSERT INTO KCHSItem VALUES
('27', 1, '存货', 1, 0, 30, 25, 1, 50, 50, 5, 0, 'F1', 'F2');
INSERT INTO KCHSItemPRN VALUES
('27', 1, '存货', 1, 0, 30, 25, 1, 55, 55, 5, 0, 'F1', 'F2');
INSERT INTO VouchItem VALUES
('24', 1, '仓库', 1, 0, 30, 25, 1, 50, 50, 5, 0, 'F1', 'F2'),
('99', 1, '仓库', 1, 0, 30, 25, 1, 50, 50, 5, 0, 'F1', 'F2');
