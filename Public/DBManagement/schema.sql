CREATE TABLE IF NOT EXISTS company (pk integer primary key, name text);
CREATE TABLE IF NOT EXISTS companyFp (pk integer primary key, companyId integer, code integer, name text);
CREATE TABLE IF NOT EXISTS users (pk integer primary key, fpCode integer, userName text, password text, name text, family text, active integer default 1);
