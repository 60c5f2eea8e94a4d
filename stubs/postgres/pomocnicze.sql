-- Stand-in helper SQL: what PostgreSQL lacks of the T-SQL that DMSArchiw sends to SQL Server and
-- SQL Server Compact. start.sh applies it to template1 (so every database created later has it),
-- to postgres (the stand-in for master) and to every other database. Safe to apply again.
-- The OleDb stand-in (stubs/OleDb/TlumaczSql.cs) translates the rest.

SET client_min_messages = warning;

-- nvarchar and nchar columns become citext: SQL Server compares text case-insensitively.
CREATE EXTENSION IF NOT EXISTS citext;

-- '+' between strings. textcat is strict, so NULL + 'x' is NULL, as in SQL Server.
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+'
                   AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
    END IF;
END $$;

-- bit columns become boolean. SQL Server compares them with 0 and 1 ...
CREATE OR REPLACE FUNCTION dms_bool_eq_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION dms_bool_ne_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 <> ($2 <> 0)';
CREATE OR REPLACE FUNCTION dms_int_eq_bool(integer, boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT ($1 <> 0) = $2';
CREATE OR REPLACE FUNCTION dms_int_ne_bool(integer, boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT ($1 <> 0) <> $2';
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '='
                   AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
        CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dms_bool_eq_int);
        CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dms_bool_ne_int);
        CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dms_int_eq_bool);
        CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dms_int_ne_bool);
    END IF;
END $$;
-- ... and stores 0 and 1 in them (INSERT ... VALUES (1), SET x = 0, DEFAULT 0): the built-in
-- integer to boolean cast is made an assignment cast.
UPDATE pg_cast SET castcontext = 'a'
    WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype AND castcontext <> 'a';

-- LIKE on a number or a date (the grid filters of karWIDOK build "<column> LIKE '...%'" for any
-- column): SQL Server converts the value to text first. A datetime becomes 'Jan  5 2024 10:30AM'.
CREATE OR REPLACE FUNCTION dms_int_like(bigint, text) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT CAST($1 AS text) LIKE $2';
CREATE OR REPLACE FUNCTION dms_timestamp_like(timestamp, text) RETURNS boolean
    LANGUAGE sql STABLE STRICT AS $f$
    SELECT to_char($1, 'Mon ') || lpad(to_char($1, 'FMDD'), 2) || to_char($1, ' YYYY ')
        || lpad(to_char($1, 'FMHH12'), 2) || to_char($1, ':MIAM') LIKE $2 $f$;
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '~~'
                   AND oprleft = 'bigint'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR ~~ (LEFTARG = bigint, RIGHTARG = text, FUNCTION = dms_int_like);
        CREATE OPERATOR ~~ (LEFTARG = timestamp, RIGHTARG = text, FUNCTION = dms_timestamp_like);
    END IF;
END $$;

-- DATEPART(year|month|day, x): the translator quotes the part, datepart('year', x).
CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT CAST(date_part($1, $2) AS integer)';

-- DATEDIFF(day, a, b): the number of day boundaries crossed, datediff('day', a, b).
CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS integer
    LANGUAGE plpgsql IMMUTABLE STRICT AS $f$
BEGIN
    IF lower($1) = 'day' THEN
        RETURN CAST($3 AS date) - CAST($2 AS date);
    END IF;
    RAISE EXCEPTION 'DATEDIFF(%, ...) is not provided by the PostgreSQL stand-in', $1;
END $f$;

-- The SQL Server catalog views FunBaza reads: sys.databases (on master) and
-- sys.database_files (size in 8 kB pages, so SUM(size) * 8 is kB).
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.databases AS
    SELECT CAST(datname AS citext) AS name, CAST(CAST(oid AS bigint) AS integer) AS database_id
    FROM pg_database WHERE NOT datistemplate;
CREATE OR REPLACE VIEW sys.database_files AS
    SELECT CAST(pg_database_size(current_database()) / 8192 AS integer) AS size;
