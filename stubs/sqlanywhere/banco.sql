-- Stand-in, on PostgreSQL, for the SQL Anywhere objects that MultiConexaoSybase's SQL reads.
-- Loaded by iniciar.sh into the database backend as the login dba; it can be loaded again.

CREATE SCHEMA IF NOT EXISTS dsdba;

-- A table of one row, to select expressions from.
CREATE TABLE IF NOT EXISTS dsdba.dummy (dummy_col integer NOT NULL);
INSERT INTO dsdba.dummy SELECT 0 WHERE NOT EXISTS (SELECT 1 FROM dsdba.dummy);

-- A property of the current connection: 'DBNUMBER' is the number (oid) of its database.
CREATE OR REPLACE FUNCTION dsdba.c_connection_property(nome text) RETURNS text
LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN lower(nome) = 'dbnumber'
              THEN (SELECT oid::text FROM pg_database WHERE datname = current_database()) END
$$;

-- Each login connected to the database of that number, with its count of connections.
CREATE OR REPLACE FUNCTION dsdba.ds_users_conected(numero_banco bigint)
RETURNS TABLE (username text, numconn integer)
LANGUAGE sql STABLE AS $$
  SELECT usename::text, count(*)::integer
    FROM pg_stat_activity
   WHERE datid::bigint = numero_banco AND usename IS NOT NULL
   GROUP BY usename
$$;

-- 'filesize': the database's size in pages; 'pagesize': the size of a page in bytes.
CREATE OR REPLACE FUNCTION dsdba.c_db_property(nome text) RETURNS bigint
LANGUAGE sql STABLE AS $$
  SELECT CASE lower(nome)
           WHEN 'filesize' THEN pg_database_size(current_database()) / current_setting('block_size')::bigint
           WHEN 'pagesize' THEN current_setting('block_size')::bigint
         END
$$;

-- As c_db_property, for a file of the database: 'translog' is the transaction log (the WAL).
CREATE OR REPLACE FUNCTION dsdba.c_db_extended_property(nome text, arquivo text DEFAULT NULL) RETURNS bigint
LANGUAGE sql STABLE AS $$
  SELECT CASE
           WHEN lower(nome) = 'filesize' AND lower(arquivo) = 'translog'
             THEN ((SELECT sum(size) FROM pg_ls_waldir()) / current_setting('block_size')::bigint)::bigint
           ELSE dsdba.c_db_property(nome)
         END
$$;

CREATE SCHEMA IF NOT EXISTS bethadba;

-- Settings by key, section and user; a second INSERT of the same key fails.
CREATE TABLE IF NOT EXISTS bethadba.geinicial (
  chave   varchar(128) NOT NULL,
  secao   varchar(128) NOT NULL,
  valor   text,
  usuario varchar(128) NOT NULL DEFAULT '',
  PRIMARY KEY (chave, secao, usuario)
);
