-- Main database of the exam system, MySQL/MariaDB dialect (utf8).
-- Sources: SqlDbHelper.CreateSqlDataBase, OleDbHelper2.CreateSqlDataBase, SchoolLogic.DatabaseUpgrade
-- and the SQL texts of 001..005. Table names are spelt in mixed case by the code:
-- run the server with lower_case_table_names=1.
-- Every statement ends with a semicolon at the end of a line, and no other semicolon occurs:
-- a caller may split the text on semicolon + line break and skip blank chunks.
-- Store_Questions, Store_OprateStep and Rslt_Questions also live in every question store
-- database (Store.MySql.sql). They are created here too, as in SqlDbHelper's script.
CREATE TABLE IF NOT EXISTS Sys_Param (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ParaName VARCHAR(20) NOT NULL,
  ParaValue VARCHAR(30) NOT NULL,
  UNIQUE KEY UQ_Sys_Param (ParaName)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Sys_Role (
  RoleId CHAR(1) NOT NULL PRIMARY KEY,
  RoleName VARCHAR(20) NOT NULL,
  Descript VARCHAR(200) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Sys_User (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID VARCHAR(36) NOT NULL,
  UserName VARCHAR(60) NULL,
  Role VARCHAR(1) NULL,
  Pwd VARCHAR(60) NULL,
  GroupId VARCHAR(36) NULL,
  UNIQUE KEY UQ_Sys_User (UserID)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Sys_User_Group (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserID VARCHAR(36) NOT NULL,
  GroupId VARCHAR(36) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Code_Zone (
  DM VARCHAR(6) NOT NULL,
  MC VARCHAR(60) NULL,
  SJDM VARCHAR(6) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Code_OnlineState (
  ID VARCHAR(1) NOT NULL PRIMARY KEY,
  Name VARCHAR(10) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Code_Subject (
  ID VARCHAR(4) NOT NULL PRIMARY KEY,
  Name VARCHAR(30) NOT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Code_PaperType (
  ID VARCHAR(1) NOT NULL PRIMARY KEY,
  Name VARCHAR(30) NOT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Code_ExamType (
  ID VARCHAR(1) NOT NULL PRIMARY KEY,
  Name VARCHAR(10) NOT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Code_SchoolStatus (
  Id INT NOT NULL PRIMARY KEY,
  Name VARCHAR(50) NOT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Edu_BaseInfo (
  ZoneCode VARCHAR(20) NOT NULL PRIMARY KEY,
  EduId VARCHAR(20) NULL,
  EduName VARCHAR(60) NULL,
  Address VARCHAR(60) NULL,
  telePhone VARCHAR(20) NULL,
  TouchMan VARCHAR(30) NULL,
  SERVER VARCHAR(60) NULL,
  LICENCE VARBINARY(64) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Schl_BaseInfo (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SchoolId VARCHAR(36) NOT NULL DEFAULT '',
  SchoolName VARCHAR(60) NULL,
  Address VARCHAR(180) NULL,
  Telephone VARCHAR(30) NULL,
  Master VARCHAR(30) NULL,
  Executer VARCHAR(30) NULL,
  Message VARCHAR(60) NULL,
  Port VARCHAR(50) NULL,
  ZoneCode VARCHAR(36) NULL,
  AuditFlag INT NULL,
  SchoolNum VARCHAR(20) NULL,
  Score INT NULL,
  GroupId VARCHAR(36) NULL,
  GroupName VARCHAR(60) NULL,
  Pwd VARCHAR(60) NULL,
  UNIQUE KEY UQ_Schl_BaseInfo (SchoolId)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Schl_Group (
  GroupId VARCHAR(36) NOT NULL,
  GroupName VARCHAR(60) NOT NULL,
  ParentId VARCHAR(50) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Schl_Place (
  RoomId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RoomName VARCHAR(60) NULL,
  `Rows` INT NULL,
  Cols INT NULL,
  Capacity INT NULL,
  OpenState VARCHAR(1) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Schl_Msg (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RQ VARCHAR(20) NULL,
  MSG TEXT NULL,
  RD VARCHAR(1) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Stdnt_Group (
  GroupId VARCHAR(36) NOT NULL PRIMARY KEY,
  GroupName VARCHAR(60) NULL,
  SchoolId VARCHAR(36) NULL,
  ParentId VARCHAR(36) NULL DEFAULT 'root'
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Stdnt_BaseInfo (
  StudentId VARCHAR(20) NOT NULL PRIMARY KEY,
  SchoolId VARCHAR(36) NULL,
  ExamneeId VARCHAR(20) NULL,
  Name VARCHAR(30) NULL,
  Sex VARCHAR(2) NULL,
  GroupId VARCHAR(36) NULL,
  GroupName VARCHAR(100) NULL,
  CardId VARCHAR(18) NULL,
  FaceId VARCHAR(32) NULL,
  PWD VARCHAR(32) NULL,
  Post VARCHAR(30) NULL,
  Role VARCHAR(30) NULL,
  Photo LONGBLOB NULL,
  OnlineState CHAR(1) NULL,
  Flag INT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Stdnt_ExamInfo (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StudentId VARCHAR(20) NOT NULL,
  ExamId VARCHAR(36) NULL,
  RoomId INT NULL,
  RoomName VARCHAR(30) NULL,
  ExamTimeId INT NULL,
  SeatNo INT NULL,
  IsJudge VARCHAR(1) NULL,
  ExamType VARCHAR(1) NULL,
  ComputeName VARCHAR(60) NULL,
  LoginTime VARCHAR(30) NULL,
  LeaveTime VARCHAR(30) NULL,
  UsedTime INT NULL,
  OnlineState VARCHAR(1) NULL,
  RetryTimes INT NULL,
  Photo LONGBLOB NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS exam_group (
  GroupId VARCHAR(50) NOT NULL,
  GroupName VARCHAR(50) NOT NULL,
  ParentId VARCHAR(50) NOT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Exam_List (
  ExamId VARCHAR(36) NOT NULL PRIMARY KEY,
  ExamName VARCHAR(60) NULL,
  StartDate DATETIME NULL,
  EndDate DATETIME NULL,
  TimeSpan INT NULL,
  PaperGiveType VARCHAR(1) NULL,
  ModeId VARCHAR(36) NULL,
  StoreId VARCHAR(36) NULL,
  TotalScore INT NULL,
  PassScore INT NULL,
  TrainMode VARCHAR(1) NULL,
  State VARCHAR(1) NULL,
  Master VARCHAR(36) NULL,
  `Option` VARCHAR(60) NULL,
  Notice TEXT NULL,
  RetryTimes INT NULL,
  `Range` VARCHAR(500) NULL,
  MinTimeLen INT NULL,
  GroupId VARCHAR(36) NULL DEFAULT 'root'
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Exam_Time (
  ExamId VARCHAR(36) NOT NULL,
  ExamTimeId INT NOT NULL,
  RoomId INT NULL,
  StartTime VARCHAR(30) NULL,
  EndTime VARCHAR(30) NULL,
  PRIMARY KEY (ExamId, ExamTimeId)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Exam_School (
  ExamId VARCHAR(50) NOT NULL,
  SchoolId VARCHAR(50) NOT NULL,
  Status INT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Store_List (
  StoreId VARCHAR(36) NOT NULL PRIMARY KEY,
  StoreName VARCHAR(60) NOT NULL,
  CreateDate DATETIME NULL,
  Passwords VARCHAR(50) NULL,
  FileName VARCHAR(255) NULL,
  Discript TEXT NULL,
  SubjectId VARCHAR(4) NULL,
  MasterId VARCHAR(36) NULL,
  UserId VARCHAR(36) NULL,
  Flag INT NULL,
  GroupId VARCHAR(36) NULL DEFAULT 'root',
  SortId INT NULL,
  Type INT NULL DEFAULT 0
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Store_Pwd (
  Passwords VARCHAR(30) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Store_QuestionType (
  DM VARCHAR(1) NOT NULL PRIMARY KEY,
  MC VARCHAR(50) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Store_KownPoint (
  DM VARCHAR(1) NOT NULL PRIMARY KEY,
  MC VARCHAR(50) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Store_Questions (
  QuesId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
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
  HtmlContent LONGTEXT NULL,
  RepeatFlag VARCHAR(20) NULL,
  KnowText VARCHAR(100) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Store_OprateStep (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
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
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Mode_List (
  ModeId VARCHAR(36) NOT NULL PRIMARY KEY,
  ModeName VARCHAR(60) NULL,
  StoreId VARCHAR(36) NULL,
  TotalScore INT NULL,
  KnowRange VARCHAR(200) NULL,
  SubjectId VARCHAR(4) NULL,
  PaperTypeId VARCHAR(1) NULL,
  Master VARCHAR(36) NULL,
  UserId VARCHAR(36) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Mode_Param (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ModeId VARCHAR(36) NOT NULL,
  QuesType VARCHAR(2) NOT NULL,
  EasyLevel VARCHAR(40) NULL,
  KnowRange VARCHAR(100) NULL,
  Score DECIMAL(5,2) NULL,
  Amount INT NULL,
  Title VARCHAR(100) NULL,
  KnowText VARCHAR(100) NULL,
  EasyText VARCHAR(100) NULL,
  QuesTypeText VARCHAR(100) NULL,
  OrderIdx INT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Paper_List (
  PaperId VARCHAR(36) NOT NULL PRIMARY KEY,
  PaperName VARCHAR(50) NULL,
  ModeId VARCHAR(36) NULL,
  StoreId VARCHAR(60) NULL,
  KownRange TEXT NULL,
  TotalScore INT NULL,
  FilePathe VARCHAR(255) NULL,
  FilePath VARCHAR(255) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Paper_Questions (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PaperId VARCHAR(36) NOT NULL,
  QuesType VARCHAR(1) NULL,
  OrderId INT NULL,
  QuesId INT NULL,
  Score INT NULL,
  Title VARCHAR(100) NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Rslt_List (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SchoolId VARCHAR(36) NULL,
  StudentId VARCHAR(20) NULL,
  Name VARCHAR(30) NULL,
  ExamId VARCHAR(36) NULL,
  ExamName VARCHAR(60) NULL,
  JudgeDate VARCHAR(30) NULL,
  Single DOUBLE NULL,
  Multi DOUBLE NULL,
  Calking DOUBLE NULL,
  Judge DOUBLE NULL,
  Oprate DOUBLE NULL,
  Apply DOUBLE NULL,
  Input DOUBLE NULL,
  TotalScore DOUBLE NULL,
  PercentScore DOUBLE NULL,
  Level VARCHAR(10) NULL,
  LoginTime VARCHAR(30) NULL,
  UseTime INT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Rslt_Questions (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ExamId VARCHAR(36) NULL,
  StudentId VARCHAR(20) NOT NULL,
  Name VARCHAR(30) NULL,
  QuesId INT NULL,
  Answer TEXT NULL,
  Score DECIMAL(18,2) NULL,
  Result DECIMAL(18,2) NULL,
  ErrTimes INT NULL,
  Analisys TEXT NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Rslt_Level (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Level VARCHAR(10) NOT NULL,
  Score DOUBLE NULL,
  UNIQUE KEY UQ_Rslt_Level (Level)
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Rslt_Standard (
  ItemId VARCHAR(4) NOT NULL,
  Level VARCHAR(10) NOT NULL,
  Score DOUBLE NULL
) DEFAULT CHARSET=utf8;

CREATE TABLE IF NOT EXISTS Eval_Knowledge (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ItemId VARCHAR(4) NOT NULL,
  Code VARCHAR(10) NOT NULL,
  Name VARCHAR(30) NOT NULL,
  ParentCode VARCHAR(10) NOT NULL
) DEFAULT CHARSET=utf8;

-- Seed rows (SqlDbHelper.CreateSqlDataBase, Sys_Param names from SchoolLogic.resetSysParam)
INSERT IGNORE INTO Sys_Param (ParaName, ParaValue) VALUES
  ('RegistOpenFlag', '0'), ('PaperSaveOption', '0'), ('UpdatePwdFlag', '0'),
  ('ErrLogFlag', '0'), ('AutoBakSpan', '0'), ('ClosePwdFlag', '0');

INSERT IGNORE INTO Code_ExamType (ID, Name) VALUES
  ('0', '正常'), ('1', '续考'), ('2', '重考');

INSERT IGNORE INTO Sys_Role (RoleId, RoleName, Descript) VALUES
  ('1', '超级用户', '最高用户，拥有系统所有权限。'),
  ('2', '考管员', '拥有除系统管理之外所有模块权限，但只能看到自己建立的题库、试卷和考试。'),
  ('3', '出题员', '只能使用题库管理模块，且只能看到自己建立的题库'),
  ('4', '阅卷员', '只能使用成绩管理模块，可以对所有考试进行阅卷'),
  ('5', '小组考官', '拥有指定小组内的考务管理权限，包括考生管理、考试管理、试卷管理和成绩管理等。'),
  ('0', '普通用户', '目前只能查询成绩，可根据用户需要进行扩充');

INSERT IGNORE INTO Code_OnlineState (ID, Name) VALUES
  ('0', '未开始'), ('1', '考试中'), ('3', '已关闭'), ('4', '异常中断'), ('9', '已完成');

INSERT IGNORE INTO Store_QuestionType (DM, MC) VALUES
  ('1', '单选题'), ('2', '多选题'), ('3', '判断题'), ('4', '填空题'), ('5', '操作题'), ('6', '简答题');

INSERT IGNORE INTO Store_KownPoint (DM, MC) VALUES
  ('0', '基础知识'), ('1', 'Windows'), ('2', 'Word'), ('3', 'Excel'),
  ('4', 'PowerPoint'), ('5', 'Access'), ('6', 'Internet');
