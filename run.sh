#!/usr/bin/env bash
# TorvoTro: "./run.sh test" builds and runs the tests; "./run.sh start" serves the API on
# http://127.0.0.1:8090/ (nginx -> fastcgi-mono-server4 -> src/). Both start MariaDB with the
# torvotro database and the FCM stand-in (stubs/Fcm) on 127.0.0.1:8091 first.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p .run

database() {
    mariadb-admin ping >/dev/null 2>&1 || service mariadb start >/dev/null
    mariadb -e "CREATE DATABASE IF NOT EXISTS torvotro;
        CREATE USER IF NOT EXISTS 'torvotro'@'127.0.0.1' IDENTIFIED BY 'torvotro';
        GRANT ALL ON torvotro.* TO 'torvotro'@'127.0.0.1';"
    mariadb torvotro < src/App_Data/torvotro.sql
}

fcm() {
    dotnet build stubs/Fcm -o .run/fcm -v q -nologo -clp:ErrorsOnly
    pkill -f 'fcm/Fcm.exe' || true
    nohup mono .run/fcm/Fcm.exe 8091 > .run/fcm.log 2>&1 &
    until grep -q listening .run/fcm.log; do sleep 0.2; done
}

case "${1:-}" in
    test)
        dotnet build tests -v q -nologo -clp:ErrorsOnly
        database
        fcm
        packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
        mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/TorvoTro.Tests.dll
        ;;
    start)
        dotnet build src -v q -nologo -clp:ErrorsOnly
        database
        fcm
        pkill -f fastcgi-mono-server4 || true
        [ -f .run/nginx.pid ] && kill "$(cat .run/nginx.pid)" 2>/dev/null || true
        nohup fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9090 > .run/fastcgi.log 2>&1 &
        sleep 1
        nginx -p "$PWD/" -c "$PWD/nginx.conf"
        echo "TorvoTro listening on http://127.0.0.1:8090/ (FCM stand-in on http://127.0.0.1:8091/fcm/send)"
        ;;
    *)
        echo "usage: ./run.sh test|start" >&2
        exit 2
        ;;
esac
