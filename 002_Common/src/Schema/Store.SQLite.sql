-- One question store database, SQLite dialect. The code keeps one database per
-- question store: Store_List.FileName names it (QuestionStoreDac / QuesStoreHandler).
-- Every statement ends with a semicolon at the end of a line, and no other semicolon occurs:
-- a caller may split the text on semicolon + line break and skip blank chunks.
CREATE TABLE IF NOT EXISTS Store_Questions (
  QuesId INTEGER PRIMARY KEY AUTOINCREMENT,
  QuesNum VARCHAR(10) NULL,
  Descript TEXT NULL,
  Content TEXT NULL,
  Option1 TEXT NULL,
  Option2 TEXT NULL,
  Option3 TEXT NULL,
  Option4 TEXT NULL,
  Option5 TEXT NULL,
  Option6 TEXT NULL,
  QuesType VARCHAR(1) NULL,
  KnowRange VARCHAR(2) NULL,
  EasyLevel VARCHAR(1) NULL,
  ImagePath VARCHAR(200) NULL,
  QuesKey TEXT NULL,
  Analytic TEXT NULL,
  CreateDate VARCHAR(10) NULL,
  AuditState INT NULL,
  CategoryId VARCHAR(4) NULL,
  Score INT NULL,
  UID VARCHAR(36) NULL,
  HtmlContent TEXT NULL,
  RepeatFlag VARCHAR(20) NULL,
  KnowText VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS Store_OprateStep (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  QuesId INT NULL,
  StepDescript TEXT NULL,
  OprateCode VARCHAR(20) NULL,
  Param1 VARCHAR(255) NULL,
  Param2 VARCHAR(255) NULL,
  Param3 VARCHAR(255) NULL,
  Param4 VARCHAR(255) NULL,
  Param5 VARCHAR(255) NULL,
  Param6 VARCHAR(255) NULL,
  Param7 VARCHAR(255) NULL,
  Param8 VARCHAR(255) NULL,
  HasScore INT NULL
);

CREATE TABLE IF NOT EXISTS Rslt_Questions (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  ExamId VARCHAR(36) NULL,
  StudentId VARCHAR(20) NOT NULL,
  Name VARCHAR(30) NULL,
  QuesId INT NULL,
  Answer TEXT NULL,
  Score DECIMAL(18,2) NULL,
  Result DECIMAL(18,2) NULL,
  ErrTimes INT NULL,
  Analisys TEXT NULL
);
