-- Sample year database of account set 999, fiscal year 2025, for the SQL Server stand-in: the original layouts.
CREATE TABLE Vouchers (cCardName nvarchar(60), CardNumber nvarchar(30), AppName nvarchar(20), ItemTblName nvarchar(30), VoucherWidth int, VoucherHeight int, BodyTop int, BodyLeft int, BodyWidth int, BodyHeight int);
CREATE TABLE InvoiceItem_sal (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE InvoiceItem_salPRN (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE InvoiceItema (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE InvoiceItemaPRN (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE KCHSItem (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE KCHSItemPRN (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
CREATE TABLE VouchItem (CardNum nvarchar(30), CardItemNum int, CardItemName nvarchar(50), CanNotSelect bit, SHowIt bit, MaxLength int, MaxShowLen int, NumPoint int, COX int, COY int, tabidx int, NeedSum int, CardFormula1 nvarchar(200), CardFormula2 nvarchar(200));
INSERT INTO Vouchers VALUES
('销售发票', '17', 'SA', 'InvoiceItem_sal', 800, 600, 120, 10, 780, 300),
('采购发票', '18', 'PU', 'InvoiceItema', 800, 600, 120, 10, 780, 300),
('存货核算单', '27', 'IA', 'KCHSItem', 760, 560, 110, 10, 740, 280),
('入库单', '24', 'ST', 'VouchItem', 700, 500, 100, 10, 680, 260);
INSERT INTO InvoiceItem_sal VALUES
('17', 1, '客户', 0, 1, 20, 20, NULL, 10, 10, 1, 0, '', ''),
('17', 2, '数量', 0, 1, 16, 12, 2, 10, 40, 2, 1, '', '');
INSERT INTO InvoiceItem_salPRN VALUES
('17', 1, '客户', 0, 1, 20, 20, NULL, 15, 15, 1, 0, '', ''),
('17', 2, '数量', 0, 1, 16, 12, 2, 15, 45, 2, 1, '', '');
INSERT INTO InvoiceItema VALUES
('18', 1, '供应商', 0, 1, 20, 20, NULL, 10, 10, 1, 0, '', '');
INSERT INTO InvoiceItemaPRN VALUES
('18', 1, '供应商', 0, 1, 20, 20, NULL, 15, 15, 1, 0, '', '');
INSERT INTO KCHSItem VALUES
('27', 1, '存货', 0, 1, 20, 20, NULL, 10, 10, 1, 0, '', '');
INSERT INTO KCHSItemPRN VALUES
('27', 1, '存货', 0, 1, 20, 20, NULL, 15, 15, 1, 0, '', '');
INSERT INTO VouchItem VALUES
('24', 1, '仓库', 0, 1, 20, 20, NULL, 10, 10, 1, 0, '', '');
