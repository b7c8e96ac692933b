#!/usr/bin/env bash
# Stand-in for the store's SQL Server: starts PostgreSQL (as the postgres user) in a folder outside the
# repo, on 127.0.0.1 and its own port, with the database tienda, SQL Server's behaviour from
# stubs/sqlserver.sql, and db/'s schema and sample data, anew at each start. A server that answers already
# is kept as it is; a folder left by one that does not (a stale postmaster.pid) is made anew.
# Then runs the command given, if any, with CONEXION pointing the scripts at it.
set -euo pipefail
raiz=$(cd "$(dirname "$0")/.." && pwd)
datos=${TIENDA_PGDATA:-/tmp/tienda_pg}
puerto=${TIENDA_PGPORT:-54330}
bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
como=()
[ "$(id -u)" = 0 ] && como=(runuser -u postgres --)
psql=("${como[@]}" "$bin/psql" -h "$datos" -p "$puerto" -q -v ON_ERROR_STOP=1)

if ! "${psql[@]}" -U tienda -d tienda -c "select 1" >/dev/null 2>&1; then
    rm -rf "$datos"
    mkdir -p "$datos"
    [ ${#como[@]} -eq 0 ] || chown postgres: "$datos"
    "${como[@]}" "$bin/initdb" -D "$datos" -U postgres -E UTF8 --auth-local=trust --auth-host=scram-sha-256 >/dev/null
    "${como[@]}" "$bin/pg_ctl" -D "$datos" -l "$datos/servidor.log" -w \
        -o "-c listen_addresses=127.0.0.1 -p $puerto -k $datos" start >/dev/null
    "${psql[@]}" -U postgres -c "create user tienda password 'tienda'" \
        -c "create database tienda owner tienda" -c "alter role tienda set search_path = public, dbo"
    "${psql[@]}" -U postgres -d tienda < "$raiz/stubs/sqlserver.sql"
    "${psql[@]}" -U postgres -d tienda -c "alter schema dbo owner to tienda"
    cat "$raiz"/db/esquema.sql "$raiz"/db/datos.sql | "${psql[@]}" -U tienda -d tienda
fi

export CONEXION="Data Source=127.0.0.1,$puerto;user id=tienda;password=tienda;Initial Catalog=tienda;"
[ $# -eq 0 ] || exec "$@"
