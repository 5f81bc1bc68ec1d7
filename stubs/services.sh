#!/usr/bin/env bash
# Starts, where not running, what the tests and the example need: PostgreSQL, parse-server and the
# stand-in of the game's user server (user-server.cs); then runs the given command with their settings.
set -e
stubs=$(cd "$(dirname "$0")" && pwd); run=/tmp/program-services; mkdir -p $run
export PARSE_APPLICATION_ID=program PARSE_MASTER_KEY=program-master PARSE_SERVER_URL=http://127.0.0.1:1337/parse
export USER_SERVER_LOG=$run/user-server.log
read -r version cluster status < <(pg_lsclusters -h | awk '{print $1, $2, $4}')
[ "$status" = online ] || pg_ctlcluster "$version" "$cluster" start
psql() { su postgres -c "psql -tAc \"$1\""; }
[ -n "$(psql "select 1 from pg_roles where rolname='program'")" ] || psql "create role program login password 'program'"
[ -n "$(psql "select 1 from pg_database where datname='program'")" ] || psql "create database program owner program"
[ -d "$stubs/node_modules" ] || (cd "$stubs" && npm ci --no-audit --no-fund)
wait_for() { for _ in $(seq 120); do curl -s -o /dev/null "$1" && return; sleep 1; done; echo "$1 did not start"; exit 1; }
if ! curl -sf -o /dev/null $PARSE_SERVER_URL/health; then
  (cd $run && exec setsid "$stubs/node_modules/.bin/parse-server" --appId $PARSE_APPLICATION_ID --masterKey $PARSE_MASTER_KEY \
    --databaseURI postgres://program:program@127.0.0.1:5432/program --port 1337 --serverURL $PARSE_SERVER_URL) \
    > $run/parse-server.log 2>&1 < /dev/null &
  wait_for $PARSE_SERVER_URL/health
fi
if ! curl -s -o /dev/null http://127.0.0.1:8088/; then
  setsid dotnet run "$stubs/user-server.cs" > $USER_SERVER_LOG 2>&1 < /dev/null &
  wait_for http://127.0.0.1:8088/
fi
# Restored before http_proxy is set, as that setting would send the package restore to the stand-in too.
for project in tests example; do dotnet restore "$stubs/../$project" -v q; done
http_proxy=http://127.0.0.1:8088 no_proxy=127.0.0.1,localhost "$@"
