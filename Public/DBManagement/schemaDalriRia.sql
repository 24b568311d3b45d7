-- The DalriRia shop database (PublicVars.publicConStringDalriRia, used by Customization.DalriRia and WordPress settings).
CREATE TABLE IF NOT EXISTS brand (pk integer primary key, code integer, name text);
CREATE TABLE IF NOT EXISTS customers (pk integer primary key, active integer, address text, mobile text, name text, password text, type numeric, username text);
CREATE TABLE IF NOT EXISTS factorBody (pk integer primary key, headerpk integer, productPK integer, quantity numeric, totalPrice1 numeric, totalPrice2 numeric, totalPrice3 numeric, uniqPrice numeric);
CREATE TABLE IF NOT EXISTS factorHeader (pk integer primary key, customerPK integer, date text, factorType text, finalPrice numeric, fish numeric, winfactorPK integer);
CREATE TABLE IF NOT EXISTS model (pk integer primary key, brandCode integer, code integer, name text);
CREATE TABLE IF NOT EXISTS ProductBrand (pk integer primary key, code integer, name text);
CREATE TABLE IF NOT EXISTS ProductCountry (pk integer primary key, code integer, name text);
CREATE TABLE IF NOT EXISTS productGroups1 (pk integer primary key, name text);
CREATE TABLE IF NOT EXISTS productGroups2 (pk integer primary key, group1PK integer, name text);
CREATE TABLE IF NOT EXISTS ProductImages (pk integer primary key, address text, altText text, fileName text, productPK integer);
CREATE TABLE IF NOT EXISTS Products (pk integer primary key, active integer, brandCode integer, code integer, countryCode integer, englishName text, ersal numeric, fpCode integer, longDescription text, minForooshPrice numeric default 0, name text, owner integer, percent numeric, pkHesabdari integer, Price numeric default 0, quarantee numeric, serial text, shortDescription text, typeCode integer);
CREATE TABLE IF NOT EXISTS ProductToGroup (pk integer primary key, group2PK integer, productPK integer);
CREATE TABLE IF NOT EXISTS ProductToModel (pk integer primary key, modelCode integer, productPK integer);
CREATE TABLE IF NOT EXISTS ProductToProperty (pk integer primary key, mainProperty integer, name text, productPK integer, propertyPK integer);
CREATE TABLE IF NOT EXISTS ProductType (pk integer primary key, code integer, name text);
CREATE TABLE IF NOT EXISTS setting (pk integer primary key, productHasLogo numeric, productImageQuality numeric, productImageScale numeric, productLogoScale numeric);
