-- Question store 1 (after the schema of 002_Common/src/Schema/Store.MySql.sql): one question of every type.
INSERT INTO Store_Questions (QuesId, QuesType, Descript, Option1, Option2, Option3, Option4, QuesKey, KnowRange, ImagePath, Analytic, Content, Score) VALUES
  (1, '1', '中国的首都是？', '上海', '北京', '广州', '深圳', 'B', '0', '', '首都是北京', '', 2),
  (2, '2', '下列哪些是偶数？', '2', '3', '4', '5', 'AC', '0', '', '', '', 4),
  (3, '3', '地球是圆的。', NULL, NULL, NULL, NULL, '√', '0', '', '', '', 2),
  (4, '4', '新中国成立于____年____。', NULL, NULL, NULL, NULL, '1949|10月1日#十月一日', '0', '', '', '1', 4),
  (5, '5', '在考生文件夹下建立文件夹 DATA。', NULL, NULL, NULL, NULL, '', '1', 'win5', '', '', 10),
  (6, '6', '简述网络考试的优点。', NULL, NULL, NULL, NULL, '节省纸张，自动评分', '0', '', '', '', 10),
  (7, '7', '文字录入', '120', NULL, NULL, NULL, '网络考试系统', '0', '', '', '', 5);
INSERT INTO Store_OprateStep (QuesId, StepDescript, OprateCode, Param1, Param2, HasScore) VALUES
  (5, '建立文件夹 DATA', 'O1', '', 'DATA', 1);
