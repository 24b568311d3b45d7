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
INSERT INTO usersAccess (fpCode, userPK, name) VALUES (1, 1, 'khadamat'), (1, 1, 'khadamatDel'), (1, 1, 'khadamatEdit'), (1, 1, 'khadamatfactor'), (1, 1, 'khadamatfactoredit'), (1, 1, 'khadamatfactornew'), (1, 1, 'khadamatNew'), (1, 1, 'MainFormbforoosh');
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
INSERT INTO settingKharid (fpCode) VALUES (1);
INSERT INTO settingHesabdari (fpCode, printQuantity) VALUES (1, 1);
INSERT INTO settingSandoqMale (fpCode, priceTypePK) VALUES (1, 0);
INSERT INTO af (fpCode, part1, part2) VALUES (1, 0, 0);
-- Kind 1: the vouchers SanadHesabdari enters by hand (its list joins SanadType on code).
INSERT INTO SanadType (pk, code, name) VALUES (1, 1, 'سند حسابداری');
