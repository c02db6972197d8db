#!/usr/bin/env bash
# 建置並啟動網站: MariaDB (代替 SQL Server), fastcgi-mono-server4 + nginx (代替 IIS), 直到被停止
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI=$((PORT + 1))
DBPORT=3306   # 與 Web.config 的連線字串相同
HERE=$PWD
RUN=$HERE/.run
ROOT=$HERE/src/ASPX
mkdir -p "$RUN"
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM

dotnet build -nologo -v q Board.csproj

if ! mariadb-admin -h127.0.0.1 -P$DBPORT ping >/dev/null 2>&1; then
    [ -d "$RUN/db" ] || mariadb-install-db --user=root --datadir="$RUN/db" --auth-root-authentication-method=normal >/dev/null
    mariadbd --user=root --datadir="$RUN/db" --socket="$RUN/mysqld.sock" --port=$DBPORT --bind-address=127.0.0.1 >"$RUN/mariadb.log" 2>&1 &
    until mariadb-admin -h127.0.0.1 -P$DBPORT ping >/dev/null 2>&1; do sleep 0.5; done
fi
mariadb -h127.0.0.1 -P$DBPORT -uroot < "$ROOT/App_Data/schema.sql"

fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$FCGI >"$RUN/mono.log" 2>&1 &
sed -e "s|@RUN@|$RUN|g" -e "s|@ROOT@|$ROOT|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI@|$FCGI|g" stubs/nginx.conf > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf" &
echo "http://127.0.0.1:$PORT/utl/board.aspx?Sel=UID&Sel2=HQ"
wait
