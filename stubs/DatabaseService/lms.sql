-- Stand-in database of the DatabaseService: tables and seed rows in database LMS, and one MariaDB procedure
-- for every procedure name the program calls (package = database). Every procedure ends with the two OUT
-- parameters O_RTN_INT (ReturnInt) and O_RTN_STR (ReturnString); each result set is one DataSet table.
-- Loaded afresh by stubs/DatabaseService/start.sh.

DROP DATABASE IF EXISTS LMS;
CREATE DATABASE LMS CHARACTER SET utf8mb4;
DROP DATABASE IF EXISTS PKGPDA_COMM;
CREATE DATABASE PKGPDA_COMM CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'lms'@'localhost' IDENTIFIED BY 'lms';
CREATE USER IF NOT EXISTS 'lms'@'127.0.0.1' IDENTIFIED BY 'lms';
GRANT ALL PRIVILEGES ON *.* TO 'lms'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'lms'@'127.0.0.1';

USE LMS;

CREATE TABLE PDA_VERSION (APP_VERSION VARCHAR(20) NOT NULL);
INSERT INTO PDA_VERSION VALUES ('1.0');

CREATE TABLE SYS_INFO (SYS_CD VARCHAR(10) NOT NULL, GMT INT NOT NULL);
INSERT INTO SYS_INFO VALUES ('LMS', 9);

CREATE TABLE PLANT (PLANT_CD VARCHAR(10) PRIMARY KEY, PLANT_NM VARCHAR(50) NOT NULL, SORT_SEQ INT NOT NULL);
INSERT INTO PLANT VALUES ('P100', 'Plant 100', 1), ('P200', 'Plant 200', 2);

CREATE TABLE CUSTOMER (CUST_CD VARCHAR(10) PRIMARY KEY, CUST_FULL_NM VARCHAR(100) NOT NULL);
INSERT INTO CUSTOMER VALUES ('C001', 'Customer One Co.'), ('C002', 'Customer Two Co.');

CREATE TABLE USERS (
  USER_ID VARCHAR(20) PRIMARY KEY, PWD VARCHAR(50) NOT NULL, EHR_NM VARCHAR(50) NOT NULL,
  USE_YN CHAR(1) NOT NULL, PC_NO VARCHAR(10) NOT NULL, CUST_CD VARCHAR(10) NOT NULL);
INSERT INTO USERS VALUES
  ('admin', '1234', 'Admin Kim', 'Y', 'PC01', ''),
  ('viewer', '1234', 'Viewer Lee', 'Y', 'PC02', 'C001'),
  ('olduser', '1234', 'Old Park', 'N', 'PC03', '');

CREATE TABLE LOGIN_LOG (USER_ID VARCHAR(20) NOT NULL, PLANT_CD VARCHAR(10), PCID VARCHAR(40), LANG VARCHAR(10), LOGIN_DT DATETIME NOT NULL);

-- Menu: a root row (UPR_SEQ 0), tabs under it, one button per screen under the tabs.
CREATE TABLE MENU (MENU_SEQ INT PRIMARY KEY, UPR_SEQ INT NOT NULL, MENU_NM VARCHAR(50) NOT NULL, FORM_CD VARCHAR(20) NOT NULL, FORM_PARAM VARCHAR(50) NOT NULL);
INSERT INTO MENU VALUES
  (1, 0, 'PDA', '', ''),
  (10, 1, 'SHIPPING', '', ''),
  (20, 1, 'PALLET', '', ''),
  (30, 1, 'PRODUCTION', '', ''),
  (40, 1, 'STOCK', '', ''),
  (101, 10, 'DN Loading', 'PDA_A001', ''),
  (102, 10, 'Shipment Start', 'PDA_A004', ''),
  (103, 10, 'Shipment End', 'PDA_A005', ''),
  (104, 10, 'DN Pallet', 'PDA_A006', ''),
  (105, 10, 'DN Adjustment', 'PDA_A007', ''),
  (106, 10, 'Ship Inspection', 'PDA_A008', ''),
  (107, 10, 'OEM Return', 'PDA_A009', ''),
  (108, 10, 'LT Shipping', 'PDA_A010', ''),
  (109, 10, 'Return Receipt', 'PDA_A011', ''),
  (201, 20, 'Pallet Create', 'PDA_A002', ''),
  (202, 20, 'Pallet Dismantle', 'PDA_A003', ''),
  (203, 20, 'PWH Pallet', 'PDA_B003', ''),
  (204, 20, 'Invoice Receipt', 'PDA_B001', ''),
  (205, 20, 'Invoice Departure', 'PDA_B004', ''),
  (301, 30, 'Line Register', 'PDA_C001', ''),
  (302, 30, 'CKD Register', 'PDA_C003', ''),
  (303, 30, 'Prod Receipt', 'PDA_D002', ''),
  (304, 30, 'Prod Receipt (Cust)', 'PDA_D010', ''),
  (305, 30, 'Inv Survey In', 'PDA_D003', ''),
  (401, 40, 'Stock Adjust', 'PDA_D004', ''),
  (402, 40, 'Serial Scrap', 'PDA_D007', ''),
  (403, 40, 'Other Out', 'PDA_D008', ''),
  (404, 40, 'ALC Inspection', 'PDA_D009', ''),
  (405, 40, 'Label Merge', 'PDA_E002', '');
-- FORM_ROLE per user ('W' may save and delete); a user without a row gets 'R'.
CREATE TABLE USER_MENU (USER_ID VARCHAR(20) NOT NULL, MENU_SEQ INT NOT NULL, FORM_ROLE CHAR(1) NOT NULL);
INSERT INTO USER_MENU SELECT 'admin', MENU_SEQ, 'W' FROM MENU WHERE FORM_CD <> '';

CREATE TABLE LANG (GLSR VARCHAR(40) PRIMARY KEY, KOR VARCHAR(200) NOT NULL, LOC VARCHAR(200) NOT NULL, ENG VARCHAR(200) NOT NULL);
INSERT INTO LANG VALUES
  ('PLANT', '공장', 'Plant', 'Plant'),
  ('ID', '아이디', 'User ID', 'ID'),
  ('PW', '비밀번호', 'Password', 'Password'),
  ('LOGIN', '로그인', 'Log in', 'Login'),
  ('EXIT', '종료', 'Quit', 'Exit'),
  ('LOGOUT', '로그아웃', 'Log out', 'Logout'),
  ('BARCODE', '바코드', 'Barcode', 'Barcode'),
  ('DELETE', '삭제', 'Delete', 'Delete'),
  ('SYS_COMM_0004', '로그아웃 하시겠습니까?', 'Log out?', 'Do you want to log out?'),
  ('SYS_COMM_0005', '종료 하시겠습니까?', 'Quit?', 'Do you want to exit?'),
  ('SYS_COMM_0022', '공장을 선택하세요.', 'Choose a plant.', 'Select a plant.'),
  ('SYS_COMM_0025', '인식할 수 없는 바코드입니다.', 'Unknown barcode.', 'Barcode not recognized.'),
  ('SYS_USER_0005', '비밀번호가 틀렸습니다.', 'Wrong password.', 'The password is wrong.'),
  ('SYS_USER_0007', '아이디를 입력하세요.', 'Enter your ID.', 'Enter the user ID.'),
  ('SYS_USER_0008', '비밀번호를 입력하세요.', 'Enter your password.', 'Enter the password.'),
  ('SYS_USER_0009', '사용할 수 없는 사용자입니다.', 'User not allowed.', 'This user cannot log in.');

-- Barcode types by prefix (PKGPDA_COMM.GET_BARCODETYPE).
CREATE TABLE BARCODE_TYPE (PREFIX VARCHAR(10) PRIMARY KEY, BCD_TYPE VARCHAR(20) NOT NULL);
INSERT INTO BARCODE_TYPE VALUES ('SN', 'SERIAL'), ('PL', 'PALLET'), ('DN', 'DN'), ('IV', 'INVOICE');

DELIMITER $$

CREATE PROCEDURE PKGPDA_COMM.GET_INIT(OUT O_RTN_INT INT, OUT O_RTN_STR VARCHAR(4000))
BEGIN
  SELECT PLANT_NM AS DSP, PLANT_CD AS VAL FROM LMS.PLANT ORDER BY SORT_SEQ;
  SELECT SYS_CD, NOW() AS `DATETIME`, CAST(GMT AS CHAR) AS GMT FROM LMS.SYS_INFO;
  SELECT GLSR, KOR, LOC, ENG FROM LMS.LANG;
  SET O_RTN_INT = 0, O_RTN_STR = '';
END$$

CREATE PROCEDURE PKGPDA_COMM.CHK_USER(A_SYSCD VARCHAR(10), A_PLANT VARCHAR(10), A_USER VARCHAR(20), A_PCID VARCHAR(40), A_LANG VARCHAR(10),
  OUT O_RTN_INT INT, OUT O_RTN_STR VARCHAR(4000))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM LMS.USERS WHERE USER_ID = A_USER) OR NOT EXISTS (SELECT 1 FROM LMS.SYS_INFO WHERE SYS_CD = A_SYSCD) THEN
    SET O_RTN_INT = 1, O_RTN_STR = 'SYS_USER_0009';
  ELSE
    INSERT INTO LMS.LOGIN_LOG VALUES (A_USER, A_PLANT, A_PCID, A_LANG, NOW());
    SELECT U.USE_YN, U.PWD, U.PC_NO, U.CUST_CD, IFNULL(C.CUST_FULL_NM, '') AS CUST_FULL_NM, U.EHR_NM
      FROM LMS.USERS U LEFT JOIN LMS.CUSTOMER C ON C.CUST_CD = U.CUST_CD WHERE U.USER_ID = A_USER;
    SELECT M.MENU_SEQ, M.UPR_SEQ, M.MENU_NM, M.FORM_CD, IF(M.FORM_CD = '', '', IFNULL(R.FORM_ROLE, 'R')) AS FORM_ROLE, M.FORM_PARAM
      FROM LMS.MENU M LEFT JOIN LMS.USER_MENU R ON R.MENU_SEQ = M.MENU_SEQ AND R.USER_ID = A_USER
     ORDER BY M.UPR_SEQ, M.MENU_SEQ;
    SET O_RTN_INT = 0, O_RTN_STR = '';
  END IF;
END$$

CREATE PROCEDURE PKGPDA_COMM.GET_BARCODETYPE(A_BARCODE VARCHAR(100), OUT O_RTN_INT INT, OUT O_RTN_STR VARCHAR(4000))
BEGIN
  SET O_RTN_INT = 0;
  SET O_RTN_STR = IFNULL((SELECT BCD_TYPE FROM LMS.BARCODE_TYPE WHERE A_BARCODE LIKE CONCAT(PREFIX, '%') ORDER BY LENGTH(PREFIX) DESC LIMIT 1), '');
END$$

DELIMITER ;
