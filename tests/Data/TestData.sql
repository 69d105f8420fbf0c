-- Test data of the main database (after the schema of 002_Common/src/Schema/MySql.sql).
-- Store 1 lives in the database named by Store_List.FileName (see Store1.sql).
INSERT INTO Stdnt_Group (GroupId, GroupName, ParentId) VALUES ('G1', '计算机1班', 'root'), ('G2', '计算机2班', 'root');
INSERT INTO Stdnt_BaseInfo (StudentId, SchoolId, ExamneeId, Name, Sex, GroupId, CardId, FaceId, Post, Role, OnlineState) VALUES
  ('S001', '', '123', '张三', '男', 'G1', '110101', 'F001', '学生', '0', '1'),
  ('S002', '', '', '李四', '女', 'G1', '110102', 'F002', '学生', '0', '1'),
  ('S003', '', '456', '王五', '男', 'G2', '110103', 'F003', '学生', '0', '1');
INSERT INTO Store_List (StoreId, StoreName, FileName, Flag, Type) VALUES ('1', '计算机基础', 'netexam_test_store1', 1, 0), ('2', '空题库', 'netexam_test_store2', 0, 0);
INSERT INTO Mode_List (ModeId, ModeName, StoreId, TotalScore) VALUES ('M1', '期末模式', '1', 27);
INSERT INTO Paper_List (PaperId, PaperName, ModeId, StoreId, TotalScore) VALUES ('P1', '期末试卷', 'M1', '1', 27);
INSERT INTO Paper_Questions (PaperId, QuesType, OrderId, QuesId, Score) VALUES
  ('P1', '1', 1, 1, 2), ('P1', '2', 1, 2, 4), ('P1', '3', 1, 3, 2), ('P1', '4', 1, 4, 4), ('P1', '6', 1, 6, 10), ('P1', '7', 1, 7, 5);
INSERT INTO Exam_List (ExamId, ExamName, StartDate, EndDate, TimeSpan, ModeId, StoreId, TotalScore, PassScore, TrainMode, State, `Option`, MinTimeLen) VALUES
  ('E1', '期末考试', '2026-01-01 08:00:00', '2030-01-01 08:00:00', 60, 'M1', '1', 27, 16, '0', '1', '1|1|0|0|0|0|0|0', 0),
  ('E2', '保密考试', '2026-01-01 08:00:00', '2030-01-01 08:00:00', 60, 'M1', '1', 27, 16, '0', '1', '0|0|0|0|0|0|0|1', 0);
INSERT INTO Stdnt_ExamInfo (StudentId, ExamId, ExamTimeId, SeatNo, OnlineState, RetryTimes) VALUES
  ('S001', 'E1', 1, 1, '0', 0), ('S002', 'E1', 1, 2, '0', 0), ('S003', 'E2', 1, 1, '0', 0);
INSERT INTO Exam_Time (ExamId, ExamTimeId, RoomId, StartTime, EndTime) VALUES
  ('E1', 1, 1, '2026-01-01 08:00', '2030-01-01 08:00'), ('E2', 1, 1, '2026-01-01 08:00', '2030-01-01 08:00');
UPDATE Sys_Param SET ParaValue = '1' WHERE ParaName = 'ErrLogFlag';
