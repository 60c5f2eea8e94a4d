#!/bin/bash
# Stand-in for SQL Server / SQL Server Compact (see stubs/OleDb): starts the local PostgreSQL 15
# cluster that the OleDb stand-in talks to. Installs PostgreSQL when missing, gives the role
# postgres the password dmsarchiw, lets 127.0.0.1:5432 accept password logins and applies
# pomocnicze.sql to template1 (every database created later gets it), to postgres (the stand-in
# for master) and to every other database. Run it as root; running it again is harmless.
# Clients then use PGHOST=127.0.0.1 PGPORT=5432 PGUSER=postgres PGPASSWORD=dmsarchiw.
set -euo pipefail

TU="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
WERSJA=15
KLASTER=main
HASLO=dmsarchiw
export LANG=C.UTF-8 LC_ALL=C.UTF-8

if [ ! -x /usr/lib/postgresql/$WERSJA/bin/postgres ] || ! command -v pg_ctlcluster >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql-$WERSJA
fi

if ! pg_lsclusters -h | awk '{print $1 " " $2}' | grep -qx "$WERSJA $KLASTER"; then
    pg_createcluster --locale C.UTF-8 --encoding UTF8 --port 5432 $WERSJA $KLASTER
fi

HBA=/etc/postgresql/$WERSJA/$KLASTER/pg_hba.conf
if ! grep -Eq '^host[[:space:]]+all[[:space:]]+all[[:space:]]+127\.0\.0\.1/32[[:space:]]+(scram-sha-256|md5)' "$HBA"; then
    sed -i '1i host all all 127.0.0.1/32 scram-sha-256' "$HBA"
fi

if pg_ctlcluster $WERSJA $KLASTER status >/dev/null 2>&1; then
    pg_ctlcluster $WERSJA $KLASTER reload
else
    pg_ctlcluster $WERSJA $KLASTER start
fi
for i in $(seq 1 30); do
    pg_isready -q -h 127.0.0.1 -p 5432 && break
    sleep 1
done
pg_isready -h 127.0.0.1 -p 5432

psql_pg() { (cd / && runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 "$@"); }

psql_pg -d postgres -c "ALTER ROLE postgres PASSWORD '$HASLO'"

# A cluster made without a UTF-8 locale would break Polish text and its case-insensitive
# comparison: make template1 UTF-8 then.
if [ "$(psql_pg -d postgres -Atc "SELECT pg_encoding_to_char(encoding) FROM pg_database WHERE datname = 'template1'")" != "UTF8" ]; then
    psql_pg -d postgres <<'SQL'
UPDATE pg_database SET datistemplate = false WHERE datname = 'template1';
DROP DATABASE template1;
CREATE DATABASE template1 TEMPLATE template0 ENCODING 'UTF8' LC_COLLATE 'C.UTF-8' LC_CTYPE 'C.UTF-8';
UPDATE pg_database SET datistemplate = true WHERE datname = 'template1';
SQL
fi

# Each database notes the helper SQL it got (as its comment), so a database that has this
# version is not touched again: another session may be creating a database from template1.
OPIS="dmsarchiw $(md5sum "$TU/pomocnicze.sql" | cut -d' ' -f1)"
psql_pg -d postgres -Atc "SELECT datname FROM pg_database WHERE datallowconn AND datname <> 'template0'
    AND coalesce(shobj_description(oid, 'pg_database'), '') <> '$OPIS'" |
while IFS= read -r BAZA; do
    psql_pg -1 -d "$BAZA" < "$TU/pomocnicze.sql"
    psql_pg -d postgres -v baza="$BAZA" -v opis="$OPIS" <<'SQL'
COMMENT ON DATABASE :"baza" IS :'opis';
SQL
done
echo "PostgreSQL $WERSJA ($KLASTER) on 127.0.0.1:5432 is ready."
