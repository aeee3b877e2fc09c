#!/usr/bin/env bash
# Stand-in for the SQL Anywhere server that MultiConexaoSybase reaches through ODBC: PostgreSQL from
# Debian, with psqlODBC as driver and unixODBC as driver manager (Mono maps odbc32.dll to it).
# Installs them when missing, starts the cluster, creates the login dba (password sql) and the
# database backend, loads banco.sql, writes the data source BancoBackEnd for unixODBC
# (/etc/odbc.ini) and registers it in Mono's registry as Windows' ODBC administrator would.
# Run as root; it can be run again.
set -euo pipefail
cd "$(dirname "$0")"
DSN=BancoBackEnd; USUARIO=dba; SENHA=sql; BANCO=backend
export PGOPTIONS="-c client_min_messages=warning"

driver=$(find /usr/lib -name psqlodbcw.so 2>/dev/null | head -n 1)
if ! command -v pg_ctlcluster >/dev/null || ! command -v odbcinst >/dev/null || [ -z "$driver" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q postgresql odbc-postgresql unixodbc
  driver=$(find /usr/lib -name psqlodbcw.so | head -n 1)
fi

read -r versao cluster porta estado < <(pg_lsclusters -h | head -n 1 | awk '{ print $1, $2, $3, $4 }')
[ "$estado" = online ] || pg_ctlcluster "$versao" "$cluster" start

sql_postgres() { runuser -u postgres -- psql -p "$porta" -v ON_ERROR_STOP=1 -tAc "$1"; }
[ "$(sql_postgres "SELECT 1 FROM pg_roles WHERE rolname = '$USUARIO'")" = 1 ] ||
  sql_postgres "CREATE ROLE $USUARIO LOGIN PASSWORD '$SENHA'"
# pg_monitor lets the login read the transaction log's size (pg_ls_waldir).
sql_postgres "GRANT pg_monitor TO $USUARIO" >/dev/null
[ "$(sql_postgres "SELECT 1 FROM pg_database WHERE datname = '$BANCO'")" = 1 ] ||
  sql_postgres "CREATE DATABASE $BANCO OWNER $USUARIO"
PGPASSWORD=$SENHA psql -q -h localhost -p "$porta" -U "$USUARIO" -d "$BANCO" -v ON_ERROR_STOP=1 -f banco.sql

# The data source for unixODBC, in the system's odbc.ini.
odbcinst -i -s -l -r >/dev/null <<FIM
[$DSN]
Driver = $driver
Servername = localhost
Port = $porta
Database = $BANCO
FIM

# Mono's registry (HKEY_LOCAL_MACHINE): one folder a key, lower-cased, values in values.xml.
registro=/etc/mono/registry/LocalMachine/software/odbc/odbc.ini
mkdir -p "$registro/odbc data sources" "$registro/${DSN,,}"
fontes="$registro/odbc data sources/values.xml"
[ -f "$fontes" ] || printf '<values>\n</values>\n' > "$fontes"
grep -q "name=\"$DSN\"" "$fontes" ||
  sed -i "s|</values>|<value name=\"$DSN\" type=\"string\">SQL Anywhere 16</value>\n</values>|" "$fontes"
[ -f "$registro/${DSN,,}/values.xml" ] ||
  printf '<values>\n<value name="Driver" type="string">%s</value>\n</values>\n' "$driver" > "$registro/${DSN,,}/values.xml"
echo "Data source $DSN ready: PostgreSQL $versao on port $porta, database $BANCO, login $USUARIO."
