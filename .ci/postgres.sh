#!/usr/bin/env bash
# Starts PostgreSQL on 127.0.0.1:5432 with the role and database that the ODBC test uses.
set -e
PGV=$(ls /usr/lib/postgresql | sort -n | tail -1)
PGBIN=/usr/lib/postgresql/$PGV/bin
PGDATA=${PGDATA:-/tmp/selbetia-pg}
if ! pg_isready -h 127.0.0.1 -p 5432 -q; then
  rm -rf "$PGDATA"; mkdir -p "$PGDATA"; chown postgres "$PGDATA"
  su postgres -c "$PGBIN/initdb -D $PGDATA -A trust -U postgres" >/dev/null
  su postgres -c "$PGBIN/pg_ctl -D $PGDATA -o '-c listen_addresses=127.0.0.1 -p 5432 -k /tmp' -l $PGDATA/log -w start" >/dev/null
fi
psql -h 127.0.0.1 -U postgres -tc "SELECT 1 FROM pg_roles WHERE rolname='selbetia'" | grep -q 1 ||
  psql -h 127.0.0.1 -U postgres -c "CREATE ROLE selbetia LOGIN PASSWORD 'selbetia'" >/dev/null
psql -h 127.0.0.1 -U postgres -tc "SELECT 1 FROM pg_database WHERE datname='selbetia'" | grep -q 1 ||
  psql -h 127.0.0.1 -U postgres -c "CREATE DATABASE selbetia OWNER selbetia" >/dev/null
