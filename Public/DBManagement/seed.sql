INSERT INTO company (pk, name) VALUES (1, 'شرکت');
INSERT INTO companyFp (pk, companyId, code, name) VALUES (1, 1, 1, 'سال مالی 1403');
INSERT INTO users (pk, fpCode, userName, password, name, family, active) VALUES (1, 1, 'admin', '', 'مدیر', 'سیستم', 1);
