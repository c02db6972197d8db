-- 公告資料表: MariaDB 代替 SQL Server, 資料庫名 dbo 讓 dbo.HQ_postdoc 照原樣可用
CREATE DATABASE IF NOT EXISTS dbo CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
-- 總公司貼文; FILES 為附加檔 JSON, 例: {"tbFILES1":"a.pdf","tbFILES2":"b.xls"}
CREATE TABLE IF NOT EXISTS dbo.HQ_postdoc (UID varchar(50) PRIMARY KEY, DESCRIPTIONHTML text, FILES text);
-- 分公司貼文
CREATE TABLE IF NOT EXISTS dbo.POS_postdoc LIKE dbo.HQ_postdoc;
-- Web.config 連線字串的帳號
CREATE USER IF NOT EXISTS 'board'@'127.0.0.1' IDENTIFIED BY 'board';
GRANT SELECT ON dbo.* TO 'board'@'127.0.0.1';
