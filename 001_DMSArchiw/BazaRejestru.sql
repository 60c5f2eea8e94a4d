-- Structure of a register's own database, which keeps only its files (SQL Server / SQL Server Compact).
CREATE TABLE db_parametry (nazwa nvarchar(100) NOT NULL PRIMARY KEY, wartosc nvarchar(4000) NULL);
CREATE TABLE arc_dokumenty_pliki_img (plik_id bigint NOT NULL PRIMARY KEY, nazwa nvarchar(250) NULL, obraz image NULL);
