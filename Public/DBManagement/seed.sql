-- The plainest rows the start and a first document need: fiscal period 1, the admin user with every access key the code checks, and one row per settings table that the code reads as Rows[0].
INSERT INTO company (pk, name) VALUES (1, 'شرکت');
INSERT INTO companyFp (pk, companyId, code, name, datestart, dateend) VALUES (1, 1, 1, 'سال مالی 1403', '1403/01/01', '1403/12/30');
INSERT INTO users (pk, fpCode, userName, password, name, family, active) VALUES (1, 1, 'admin', '', 'مدیر', 'سیستم', 1);
INSERT INTO us (pk, fpCode, name) VALUES (1, 1, 'شرکت');
-- Every access key the code checks (Class1.HasAccess / HasAccessIUD and the rights behind SetTakhfifAccess and UserCanEditRH).
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'amanireport'), (1, 1, 'anbartoanbarDel'), (1, 1, 'anbartoanbarEdit'), (1, 1, 'anbartoanbarnew'), (1, 1, 'Bank1'), (1, 1, 'BargashtChequeCustomer'), (1, 1, 'BargashtChequeUS'), (1, 1, 'CardexOneProduct');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'carfixhavalehdel'), (1, 1, 'carfixhavalehedit'), (1, 1, 'carfixhavalehnew'), (1, 1, 'carfixqcdel'), (1, 1, 'carfixqcedit'), (1, 1, 'carfixqcnew'), (1, 1, 'carfixresiddel'), (1, 1, 'carfixresidedit');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'carfixresidnew'), (1, 1, 'ChequeHistory'), (1, 1, 'chequeToHesab'), (1, 1, 'ContactsSimple1'), (1, 1, 'contactssimple1Del'), (1, 1, 'contactssimple1edit'), (1, 1, 'contactssimple1new'), (1, 1, 'crmforsat');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'crmuserscartable'), (1, 1, 'daramad'), (1, 1, 'Daryaft'), (1, 1, 'daryaftdel'), (1, 1, 'daryaftEdit'), (1, 1, 'daryaftnew'), (1, 1, 'Depo'), (1, 1, 'editrh');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'factorsearch'), (1, 1, 'forooshkpchart'), (1, 1, 'forooshmaxprice'), (1, 1, 'forooshminprice'), (1, 1, 'hazineh'), (1, 1, 'hazinehDel'), (1, 1, 'hazinehnew'), (1, 1, 'hesabToHesab');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'khadamat'), (1, 1, 'khadamatDel'), (1, 1, 'khadamatEdit'), (1, 1, 'khadamatfactor'), (1, 1, 'khadamatfactordel'), (1, 1, 'khadamatfactoredit'), (1, 1, 'khadamatfactornew'), (1, 1, 'khadamatNew'), (1, 1, 'kharidprice'), (1, 1, 'MainFormbforoosh');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'mainformbforooshdel'), (1, 1, 'mainformbforooshEdit'), (1, 1, 'mainformbforooshnew'), (1, 1, 'MainFormBkhadamatCarfix'), (1, 1, 'mainformbKhadamatCarfixDel'), (1, 1, 'mainformbkhadamatcarfixEdit'), (1, 1, 'mainformbkhadamatcarfixnew'), (1, 1, 'MainFormbkharid');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'mainformbkhariddel'), (1, 1, 'mainformbkharidEdit'), (1, 1, 'mainformbkharidnew'), (1, 1, 'MainFormdamani'), (1, 1, 'mainformdamanidel'), (1, 1, 'mainformdamaniEdit'), (1, 1, 'mainformdamaninew'), (1, 1, 'MainFormforoosh');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'mainformforooshdel'), (1, 1, 'mainformforooshEdit'), (1, 1, 'mainformforooshnew'), (1, 1, 'mainformhavalehdel'), (1, 1, 'mainformhavalehedit'), (1, 1, 'mainformhavalehnew'), (1, 1, 'MainFormkharid'), (1, 1, 'mainformkhariddel');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'mainformkharidEdit'), (1, 1, 'mainformkharidnew'), (1, 1, 'MainFormpamani'), (1, 1, 'mainformpamanidel'), (1, 1, 'mainformpamaniEdit'), (1, 1, 'mainformpamaninew'), (1, 1, 'MainFormpishfactorforoosh'), (1, 1, 'mainformpishfactorforooshdel');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'mainformpishfactorforooshEdit'), (1, 1, 'mainformpishfactorforooshnew'), (1, 1, 'mainformresiddel'), (1, 1, 'mainformresidedit'), (1, 1, 'mainformresidnew'), (1, 1, 'NaqdChequeCustomer'), (1, 1, 'NaqdChequeUS'), (1, 1, 'oneview');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'Pardakht'), (1, 1, 'pardakhtDel'), (1, 1, 'pardakhtEdit'), (1, 1, 'pardakhtnew'), (1, 1, 'Products'), (1, 1, 'productsDel'), (1, 1, 'productsEdit'), (1, 1, 'productsnew');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'ProductsPlaceGroup'), (1, 1, 'reception'), (1, 1, 'SanadHesabdari'), (1, 1, 'sanadHesabdariDel'), (1, 1, 'sanadHesabdariEdit'), (1, 1, 'sanadHesabdarinew'), (1, 1, 'sandoq'), (1, 1, 'sayerDaramadha');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'sayerDaramadhaDel'), (1, 1, 'sayerdaramadhanew'), (1, 1, 'SoorathesabeAshkhas'), (1, 1, 'takhfif'), (1, 1, 'toliddastoor'), (1, 1, 'toliddastoordelete'), (1, 1, 'toliddastooredit'), (1, 1, 'toliddastoornew');
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'tolidformuledelete'), (1, 1, 'tolidformuleedit'), (1, 1, 'tolidformulenew'), (1, 1, 'VarizNaqdi'), (1, 1, 'VarizSoodeBanki'), (1, 1, 'VosooleChequeCustomer'), (1, 1, 'VosooleChequeUs');
-- Settings of fiscal period 1 (flags 0 = off).
INSERT INTO settingKharidForoosh (fpCode, printType, printCustomizePK, depoOutPrintSelect, depoOutPrintMSG, afCalc, lastPrice, lastForooshTime, priceList, insertKharidForooshPrice, minForooshPrice, forooshPercentLastKharid, priceLesAvg, zeroPrice, tekrariProduct, kalaTekrari, showTekrariList, showDepo, showSZ, alarmMojoodiManfi, noPermitMojoodiManfi, mojoodiLesThanNS, saqfForooshMSG, saqfForooshLetFactor, changeForooshPriceArziAuto, changeForooshPriceArziAutoRound, showCustomerInformation, bfcolor, bkcolor, dacolor, fcolor, kcolor, pacolor, pishfcolor, printForooshQuantity, printKharidQuantity, printbForooshQuantity, printbkharidQuantity, printdamaniQuantity, printpamaniQuantity, printpishfactorForooshQuantity, printpanevis1, printpanevis2, printpanevis3) VALUES (1, 'simplea5portrate', 0, 'depoOuta5ToolStripMenuItem', 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, '', '', '', '', '', '', '', 1, 1, 1, 1, 1, 1, 1, 0, 0, 0);
INSERT INTO settingKhazaneh (fpCode, daryaftPriceInsertType, printDaryaftQuantity, printPardakhtQuantity, sendPriceToDaryaft) VALUES (1, 1, 1, 1, 0);
INSERT INTO settingPublic1 (fpCode, customization, customizationName, createBarcodeAutoforProducts) VALUES (1, 0, '', 0);
INSERT INTO settingCarfix (fpCode, qccheck, receptionCustomerHistory) VALUES (1, 0, 1);
INSERT INTO settingCRM (fpCode, sarparastPK) VALUES (1, 1);
INSERT INTO settingSMS (fpCode, carfixFactorNew, ForooshFactorDel, ForooshFactorNew, ForooshFactorNewPrint, pardakhtNew, PishFactorForooshNew, PishFactorForooshNewModir) VALUES (1, 0, 0, 0, '', 0, 0, 0);
INSERT INTO settingAshkhas (fpCode, mahiat) VALUES (1, 0);
INSERT INTO settingAshkhasNoUser (fpCode, melliEqtesadiCode, nationalCodeTekrari, eqtesadiCodeTekrari) VALUES (1, 0, 0, 0);
INSERT INTO settingForoosh (fpCode, sanadHesabdariType) VALUES (1, 1);
INSERT INTO settingKharid (fpCode, sanadHesabdariType) VALUES (1, 1);
INSERT INTO settingHesabdari (fpCode, printQuantity) VALUES (1, 1);
-- The products' price type (type 1, the kind پرونده‌ها > کالاها prices) that the cash register sells at.
INSERT INTO priceType (pk, code, fpCode, name, type) VALUES (1, 1, 1, 'قیمت فروش', 1);
INSERT INTO settingSandoqMale (fpCode, priceTypePK) VALUES (1, 1);
INSERT INTO af (fpCode, part1, part2) VALUES (1, 0, 0);
-- The cash box and its account, the cheques' bank names and the parent accounts of other income and of expenses (read as Rows[0] by Daramad and Hazineh) of fiscal period 1: no screen of the program defines them, and a receipt's or payment's new cheque line selects the first bank name.
INSERT INTO sandoq (pk, fpCode, name, priority, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) VALUES (1, 1, 'صندوق', 1, 3, 0, 0, 0, 0, 0);
INSERT INTO bank2 (pk, fpCode, name) VALUES (1, 1, 'ملی'), (2, 1, 'ملت'), (3, 1, 'صادرات'), (4, 1, 'تجارت'), (5, 1, 'سپه'), (6, 1, 'کشاورزی');
INSERT INTO groups (pk, code, fpCode, name) VALUES (1, 6, 1, 'درآمدها'), (2, 8, 1, 'هزینه ها'), (3, 1, 1, 'دارایی ها');
INSERT INTO kol (pk, code, fpCode, groupPK, name) VALUES (1, 61, 1, 1, 'سایر درآمدها'), (2, 81, 1, 2, 'هزینه ها'), (3, 11, 1, 3, 'موجودی نقد');
INSERT INTO sayerDaramadhaDefCodes (fpCode, kol, moeen, Tafsili1, Tafsili2, Tafsili3, Tafsili4) VALUES (1, 1, 0, 0, 0, 0, 0);
INSERT INTO hazinehDefCodes (fpCode, kol, moeen, Tafsili1, Tafsili2, Tafsili3, Tafsili4) VALUES (1, 2, 0, 0, 0, 0, 0);
-- Kind 1: the vouchers SanadHesabdari enters by hand (its list joins SanadType on code).
INSERT INTO SanadType (pk, code, name) VALUES (1, 1, 'سند حسابداری');
-- The kinds Public.SodooreAsnad posts, named as SanadHesabdari's filter menus name them.
INSERT INTO SanadType (pk, code, name) VALUES (2, 2, 'دریافت چک مشتری'), (3, 3, 'واریز نقدی'), (4, 4, 'فروش'), (5, 5, 'خرید'), (6, 6, 'برگشت از فروش'), (7, 7, 'برگشت از خرید'), (8, 8, 'تخفیفات فروش روی هر سطر'), (9, 9, 'تخفیفات برگشت از فروش روی هر سطر'), (10, 10, 'تخفیفات خرید روی هر سطر'), (11, 11, 'تخفیفات برگشت از خرید روی هر سطر'), (12, 12, 'تخفیفات فروش روی کل فاکتور'), (13, 13, 'تخفیفات برگشت از فروش روی کل فاکتور'), (14, 14, 'تخفیفات خرید روی کل فاکتور'), (15, 15, 'تخفیفات برگشت از خرید روی کل فاکتور'), (16, 16, 'ارزش افزوده روی هر سطر فروش'), (17, 17, 'ارزش افزوده روی هر سطر برگشت از فروش'), (18, 18, 'ارزش افزوده روی هر سطر خرید'), (19, 19, 'ارزش افزوده روی هر سطر برگشت از خرید'), (20, 20, 'ارزش افزوده روی کل فاکتور فروش'), (21, 21, 'ارزش افزوده روی کل فاکتور برگشت از فروش'), (22, 22, 'ارزش افزوده روی کل فاکتور خرید'), (23, 23, 'ارزش افزوده روی کل فاکتور برگشت از خرید'), (24, 24, 'دریافت نقدی'), (25, 25, 'دریافت بانک'), (27, 27, 'پرداخت نقدی'), (28, 28, 'پرداخت بانک'), (29, 29, 'پرداخت چک مشتری'), (30, 30, 'پرداخت چک خودمان'), (33, 33, 'وصول چک مشتری'), (37, 37, 'اسناد هزینه خزانه داری'), (38, 38, 'پرداخت کالای امانی'), (39, 39, 'دریافت کالای امانی'), (40, 40, 'پرداخت تخفیف'), (42, 42, 'انتقال بین انبار'), (43, 43, 'دریافت تخفیف'), (46, 46, 'هزینه حمل روی کل فاکتور'), (47, 47, 'هزینه سرویس روی کل فاکتور'), (48, 48, 'درآمد'), (49, 49, 'هزینه روی کل فاکتور فروش'), (50, 50, 'هزینه روی کل فاکتور خرید'), (51, 51, 'هزینه روی کل فاکتور برگشت از فروش'), (52, 52, 'هزینه روی کل فاکتور برگشت از خرید'), (55, 55, 'اسناد هزینه ضایعات'), (58, 58, 'اجرت تکنسین تعمیرگاه خودرو'), (59, 59, 'پورسانت ویزیتور'), (60, 60, 'برگشت خدمات تعمیرگاه'), (61, 61, 'اجرت تکنسین برگشت خدمات تعمیرگاه خودرو'), (62, 62, 'تخفیفات طرح تعمیرگاه خودرو'), (63, 63, 'پرداخت کارمزد بانکی'), (64, 64, 'تولید'), (65, 65, 'رسید انبار'), (66, 66, 'حواله انبار'), (68, 68, 'پرداخت حساب'), (69, 69, 'دریافت حساب');
-- The CylaNo price coefficients of fiscal period 1, which CostCalculator reads as Rows[0] and no screen writes: euro rate 1, plain multipliers of 1, the 30 percent profit its name gives, the perimeter 2 x (width + length) and the covered floor area x surface factor.
INSERT INTO dibatszarayeb (fpCode, euro, ironConstruction, zaribBenefit, zaribFabricPrice) VALUES (1, 1, 1, 1.3, 1);
INSERT INTO cylaNoZarayeb (fpCode, zarib1CoveredFloor, zarib2CoveredFloor, zaribPerimeter) VALUES (1, 1, 0, 2);
-- The parent accounts under which a saved bank account (bankDefCodes), contact (contactsDefCodes), product or service (each posting slot of the shCoding row of product 0) gets its own account, and the accounts of the cheques received and given, of fiscal period 1.
INSERT INTO groups (pk, code, fpCode, name) VALUES (4, 2, 1, 'بدهی ها');
INSERT INTO kol (pk, code, fpCode, groupPK, name) VALUES (4, 12, 1, 3, 'موجودی نزد بانک ها'), (5, 13, 1, 3, 'حساب های اشخاص'), (6, 14, 1, 3, 'اسناد دریافتنی'), (7, 21, 1, 4, 'اسناد پرداختنی');
INSERT INTO kol (pk, code, fpCode, groupPK, name) VALUES (8, 62, 1, 1, 'فروش'), (9, 63, 1, 1, 'برگشت از فروش'), (10, 64, 1, 1, 'تخفیفات فروش'), (11, 65, 1, 1, 'تخفیفات برگشت از فروش');
INSERT INTO kol (pk, code, fpCode, groupPK, name) VALUES (12, 82, 1, 2, 'خرید'), (13, 83, 1, 2, 'برگشت از خرید'), (14, 84, 1, 2, 'تخفیفات خرید'), (15, 85, 1, 2, 'تخفیفات برگشت از خرید');
INSERT INTO kol (pk, code, fpCode, groupPK, name) VALUES (16, 22, 1, 4, 'ارزش افزوده فروش'), (17, 23, 1, 4, 'ارزش افزوده برگشت از فروش'), (18, 15, 1, 3, 'ارزش افزوده خرید'), (19, 16, 1, 3, 'ارزش افزوده برگشت از خرید');
INSERT INTO bankDefCodes (fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) VALUES (1, 4, 0, 0, 0, 0, 0);
INSERT INTO contactsDefCodes (fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) VALUES (1, 5, 0, 0, 0, 0, 0);
INSERT INTO asnadDaryaftaniDefCodes (fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) VALUES (1, 6, 0, 0, 0, 0, 0);
INSERT INTO asnadPardakhtaniDefCodes (fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) VALUES (1, 7, 0, 0, 0, 0, 0);
INSERT INTO shCoding (productPK, fpCode, forooshKol, bForooshKol, tForooshKol, tbForooshKol, kharidKol, bkharidKol, tKharidKol, tbKharidKol, affKol, afbfKol, afkKol, afbkKol) VALUES (0, 1, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19);
-- A product's unit: one scale whose big, little and third units are the same 'عدد'.
INSERT INTO productsUnits (pk, fpCode, name) VALUES (1, 1, 'عدد');
INSERT INTO productsScale (pk, fpCode, name, bigUnit, littleUnit, thirdUnit, bigScale, littleScale, thirdScale) VALUES (1, 1, 'عدد', 1, 1, 1, 1, 1, 1);
