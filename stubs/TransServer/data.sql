-- 替身 TransServer 的起始数据：主库 main.db 的表与几条记录；"-- lib 库名" 之后的语句写入该库文件的表 data，"-- file 位置/文件名" 之后的文字存为文件区的稿件
create table users (id INTEGER PRIMARY KEY, name TEXT, password TEXT, trueName TEXT, email TEXT, types INTEGER default 0, mustTransWithProject INTEGER default 0);
create table rights (userId INTEGER, rightCode TEXT, rightValue INTEGER);
create table session (userId INTEGER PRIMARY KEY, checkString TEXT);
create table online (userId INTEGER PRIMARY KEY, loginDate TEXT);
create table log (id INTEGER PRIMARY KEY, userId INTEGER, action TEXT, createDate TEXT);
create table mail (id INTEGER PRIMARY KEY, fromUserId INTEGER, toAddress TEXT, subject TEXT, body TEXT, createDate TEXT);
create table settings (key TEXT PRIMARY KEY, value TEXT);
create table language (id INTEGER PRIMARY KEY, name TEXT);
create table domain (id INTEGER PRIMARY KEY, name TEXT, shortName TEXT);
create table speech (id INTEGER PRIMARY KEY, name TEXT);
create table languageinfo (Id INTEGER PRIMARY KEY, IsSpacedLanguage INTEGER, WordSplitPatten TEXT);
create table company (id INTEGER, code TEXT, name TEXT, shortName TEXT);
create table dbs (name TEXT PRIMARY KEY, kind INTEGER, Description TEXT default '', SourceLanguage INTEGER default 0, TargetLanguage INTEGER default 0, createDate TEXT default '', createUser TEXT default '', remark TEXT default '', enabled INTEGER default 1);
create table project (id INTEGER PRIMARY KEY, name TEXT, code TEXT, state INTEGER default 0, members TEXT default '', projectManager TEXT default '', sourceLanguage INTEGER, targetLanguage INTEGER, beginDate TEXT default '', proEndDate TEXT default '', exIntJ INTEGER default 0, Customer TEXT default '');
create table prostate (id INTEGER PRIMARY KEY, projectId INTEGER, userId INTEGER, userName TEXT, projectCode TEXT, proBeginDate TEXT, proEndDate TEXT, createDate TEXT, endDate TEXT, selfProEndDate TEXT, beginDate TEXT, state INTEGER, workType TEXT, workCount INTEGER, price REAL, totalPrice REAL, paidPrice REAL, payState TEXT, remark TEXT, desc TEXT, exStringA TEXT, exIntA INTEGER, exStringB TEXT, finishRate INTEGER, exint INTEGER default 0);
create table promark (id INTEGER PRIMARY KEY, projectId INTEGER, projectCode TEXT, userId INTEGER, userName TEXT, extMark INTEGER, sourceMark INTEGER, languageMark INTEGER, termMark INTEGER, dptMark INTEGER, remark TEXT, exString TEXT, createDate TEXT);
create table prodatabase (id INTEGER PRIMARY KEY, projectId INTEGER, dicts TEXT, terms TEXT, mems TEXT, mainDict TEXT, mainTerm TEXT, mainMem TEXT, isUseAllDict INTEGER, isUseAllTerm INTEGER, isUseAllMem INTEGER);
create table profeedback (id INTEGER PRIMARY KEY, projectCode TEXT);
create table message (id INTEGER PRIMARY KEY, fromUser TEXT, toUser TEXT, content TEXT, createDate TEXT, types INTEGER default 0, state INTEGER default 0, exInt INTEGER default 0, exString TEXT default '', varInt INTEGER default 0, varString TEXT default '', stamp INTEGER default 0);
create table document (id INTEGER PRIMARY KEY, docName TEXT, docSize INTEGER, docPosition TEXT, docAddUser TEXT, docAddDate TEXT, userName TEXT, projectId INTEGER, remark TEXT, exInfo TEXT, exString TEXT, docType INTEGER default 1);

insert into users (id, name, password, trueName, email, types) values (1, 'admin', 'admin', '管理员', 'admin@localhost', 1), (2, 'user1', 'user1', '译员一', 'user1@localhost', 0), (3, 'user2', 'user2', '译员二', 'user2@localhost', 0);
insert into rights values (1, '9001', 1), (1, '9002', 1), (1, '9004', 1), (1, '9005', 1), (1, '2001', 1), (1, '2002', 1), (1, '3001', 1), (1, '3002', 1), (1, '4001', 1), (1, '4002', 1), (2, '2001', 1), (2, '3001', 1), (2, '4001', 1);
insert into settings values ('MaxOnlineUserNumber', '10'), ('DictDBSource', 'ACCESS'), ('IsMustDistributeTask', '0');
insert into language values (1, '英语'), (2, '简体中文'), (3, '日语');
insert into domain values (0, '通用', 'TY'), (1, '计算机', 'JSJ');
insert into speech values (0, '未知'), (1, '名词'), (2, '动词');
insert into languageinfo values (1, 1, '[ ,.;:!?]'), (2, 0, '');
insert into company values (0, '10001', '本公司', 'BGS');
insert into dbs (name, kind, Description, SourceLanguage, TargetLanguage, createUser) values ('Default.did', 1, '网络词典', 1, 2, 'admin'), ('Default.tmd', 2, '网络术语库', 1, 2, 'admin'), ('Default.mem', 3, '网络记忆库', 1, 2, 'admin');
insert into project (id, name, code, projectManager, sourceLanguage, targetLanguage, beginDate, proEndDate, Customer) values (1, '示例项目', 'P0001', 'admin', 1, 2, '2026-01-05 09:00:00', '2026-12-31 18:00:00', '1'), (2, '日文手册', 'P0002', 'admin', 1, 3, '2026-01-05 09:00:00', '2026-12-31 18:00:00', '1');
insert into prostate (id, projectId, userId, userName, projectCode, proBeginDate, proEndDate, createDate, beginDate, state, workType, workCount, desc, exStringB, finishRate, exint) values
 (1, 1, 2, 'user1', 'P0001', '2026-01-05 09:00:00', '2026-12-31 18:00:00', '2026-01-05 09:00:00', '2026-01-05 09:00:00', 0, '翻译', 3000, '用户手册第一章', '手册翻译', 0, 0),
 (2, 2, 2, 'user1', 'P0002', '2026-01-05 09:00:00', '2026-12-31 18:00:00', '2026-01-05 09:00:00', '2026-01-05 09:00:00', 0, '翻译', 1000, '日文版说明', '日文翻译', 0, 0),
 (3, 1, 3, 'user2', 'P0001', '2026-01-05 09:00:00', '2026-12-31 18:00:00', '2026-01-05 09:00:00', '2026-01-05 09:00:00', 0, '审校', 3000, '审校第一章', '手册审校', 0, 0);
insert into document (docName, docSize, docPosition, docAddUser, docAddDate, userName, projectId) values ('source1.txt', 20, 'files\project\1\user1\1\原文', 'admin', '2026-01-05 09:00:00', 'user1', 1), ('glossary.txt', 14, 'files\project\1\user1\公共', 'admin', '2026-01-05 09:00:00', 'user1', 1);
insert into prodatabase (id, projectId, dicts, terms, mems, mainDict, mainTerm, mainMem) values (1, 1, 'Default.did', 'Default.tmd', 'Default.mem', 'Default.did', 'Default.tmd', 'Default.mem');

-- lib Default.did
insert into data (Name, Meaning, SourceLanguage, TargetLanguage, Types) values ('computer', '计算机', 1, 2, 1), ('network', '网络', 1, 2, 1);
-- lib Default.tmd
insert into data (Name, Meaning, SourceLanguage, TargetLanguage, Types) values ('translation memory', '翻译记忆', 1, 2, 2);
-- lib Default.mem
insert into data (Source, Meaning, SourceLanguage, TargetLanguage) values ('The network is down.', '网络断了。', 1, 2);
-- file files/project/1/user1/1/原文/source1.txt
The network is down.
-- file files/project/1/user1/公共/glossary.txt
network 网络
