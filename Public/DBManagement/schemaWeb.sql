-- The web shop database (conStringWeb of Customization.Web.Setting).
CREATE TABLE IF NOT EXISTS contacts (pk integer primary key, address text, mobile text, name text);
CREATE VIEW IF NOT EXISTS customers AS SELECT * FROM contacts;
CREATE TABLE IF NOT EXISTS factorBody (pk integer primary key, headerPk integer, productPK integer, quantity numeric, totalPrice1 numeric, totalPrice2 numeric, totalPrice3 numeric, uniqPrice numeric);
CREATE TABLE IF NOT EXISTS factorHeader (pk integer primary key, customerPK integer, date text, factorType text, finalPrice numeric, fish numeric, hesabdariBankPK integer, winfactorPK integer);
CREATE TABLE IF NOT EXISTS imageGallery (pk integer primary key, altText text, fileName text);
CREATE TABLE IF NOT EXISTS License (pk integer primary key, description text);
CREATE TABLE IF NOT EXISTS PaymentHavaleh (pk integer primary key, bank text, card text, hesabdariPK integer, name text);
CREATE TABLE IF NOT EXISTS productGroups1 (pk integer primary key, name text);
CREATE TABLE IF NOT EXISTS productGroups2 (pk integer primary key, group1PK integer, name text);
CREATE TABLE IF NOT EXISTS ProductImages (pk integer primary key, address text, altText text, fileName text, productPK integer);
CREATE TABLE IF NOT EXISTS productProperty (pk integer primary key, name text);
CREATE TABLE IF NOT EXISTS products (pk integer primary key, active integer, code integer, englishName text, ersal text, fpCode integer, longDescription text, minforooshPrice numeric, name text, pkHesabdari numeric, quarantee numeric, serial text, shortDescription text);
CREATE TABLE IF NOT EXISTS ProductToGroup (pk integer primary key, group2PK integer, productPK integer);
CREATE TABLE IF NOT EXISTS ProductToProperty (pk integer primary key, mainProperty integer, name text, productPK integer, propertyPK integer);
CREATE TABLE IF NOT EXISTS Rules (pk integer primary key, active integer, description text, name text, type text);
CREATE TABLE IF NOT EXISTS Setting (pk integer primary key, aboutUSLongDescription text, aboutUSShortDescription text, aboutUSShortDescriptionTextColor text, address text, aparat text, baseBackColor text, baseTextColor text, email text, faceBook text, fax text, footerColor text, footerTextColor text, footerTitleColor text, insta text, linkAparat text, linkedIn text, linkFaceBook text, linkInsta text, linkLinkedIn text, linkTelegram text, linkTwiter text, linkWhatsApp text, logoMainFileName text, logoMainPK integer, mobile text, money text, noLicense integer, ownerShip text, productHasLogo integer, productImageQuality integer, productImageScale integer, productLogoScale integer, showInToman integer, siteTitle text, tel text, telegram text, telUpSite text, twiter text, whatsApp text);
CREATE TABLE IF NOT EXISTS Tools (pk integer primary key, place text, toolName text, toolPK integer, toolRadif integer, toolTitle text, toolType text);
CREATE TABLE IF NOT EXISTS Variables (pk integer primary key, [key] text, major text, minor text, val text, val1 text);
