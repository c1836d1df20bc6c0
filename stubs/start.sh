#!/usr/bin/env bash
# Starts the stand-in servers (already built) in the background on 127.0.0.1, or stops them.
#   stubs/start.sh          start: the web service on port 8081 (SOAP MyWebService.asmx + stored files + ImageUpload.ashx)
#   stubs/start.sh stop     stop the servers this script started (PIDs kept in $LANRILOR_RUN)
# Build first:  dotnet build stubs/WebService/WebService.csproj
# Environment:
#   LANRILOR_DATA        working data folder (default /tmp/lanrilor-data); wiped at each start and filled from the
#                        seed (stubs/WebService/seed.json + seed/) unless LANRILOR_KEEP_DATA=1
#   LANRILOR_RUN         folder for PID files and logs (default /tmp/lanrilor-run)
#   WEBSERVICE_EXE       path of the built WebService.exe (default: the first build output found)
#   LANRILOR_ARTIFACTS   an --artifacts-path the projects were built with (searched for the exes)
set -u
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
DATA="${LANRILOR_DATA:-/tmp/lanrilor-data}"
RUN="${LANRILOR_RUN:-/tmp/lanrilor-run}"
mkdir -p "$RUN"

find_exe() { # $1 project folder name, $2 exe name: the newest build output
    local c best=""
    for c in "$HERE/$1/bin/Debug/net48/$2" "$HERE/$1/bin/Release/net48/$2" \
             ${LANRILOR_ARTIFACTS:+"$LANRILOR_ARTIFACTS/bin/$1/debug/$2" "$LANRILOR_ARTIFACTS/bin/$1/release/$2"}; do
        [ -f "$c" ] || continue
        if [ -z "$best" ] || [ "$c" -nt "$best" ]; then best="$c"; fi
    done
    [ -n "$best" ] && echo "$best"
}

stop_one() { # $1 name
    local f="$RUN/$1.pid"
    if [ -f "$f" ]; then
        local pid; pid="$(cat "$f")"
        if kill -0 "$pid" 2>/dev/null; then
            kill "$pid" 2>/dev/null
            for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
            kill -0 "$pid" 2>/dev/null && kill -9 "$pid" 2>/dev/null
            echo "stopped $1 (pid $pid)"
        fi
        rm -f "$f"
    fi
}

wait_http() { # $1 url, $2 seconds
    local end=$((SECONDS + $2))
    while [ $SECONDS -lt $end ]; do
        curl -s -o /dev/null -m 5 "$1" && return 0
        sleep 0.5
    done
    return 1
}

if [ "${1:-start}" = "stop" ]; then
    stop_one webservice
    # ---- AnyChat relay (stubs/AnyChatRelay): stop ----
    stop_one anychatrelay
    exit 0
fi

stop_one webservice
stop_one anychatrelay

# ---- web service (stubs/WebService), port 8081 ----
WS_EXE="${WEBSERVICE_EXE:-$(find_exe WebService WebService.exe)}" || { echo "WebService.exe not built (dotnet build stubs/WebService/WebService.csproj)" >&2; exit 1; }
if [ "${LANRILOR_KEEP_DATA:-0}" != "1" ]; then
    rm -rf "$DATA"
fi
mkdir -p "$DATA"
( cd "$(dirname "$WS_EXE")" && exec mono "$WS_EXE" --address 127.0.0.1 --port 8081 --data "$DATA" ) >"$RUN/webservice.log" 2>&1 &
echo $! >"$RUN/webservice.pid"
# The first SOAP request starts ASP.NET: wait for the WSDL, not only for the port.
if ! wait_http "http://127.0.0.1:8081/MyWebService.asmx?wsdl" 60; then
    echo "web service did not answer on 127.0.0.1:8081; log: $RUN/webservice.log" >&2
    cat "$RUN/webservice.log" >&2
    exit 1
fi
echo "webservice pid $(cat "$RUN/webservice.pid") on http://127.0.0.1:8081/ (data $DATA, log $RUN/webservice.log)"

# ---- AnyChat relay (stubs/AnyChatRelay), port 8906: start ----
# Build first:  dotnet build stubs/AnyChatRelay/AnyChatRelay.csproj   (ANYCHATRELAY_EXE overrides the exe path)
AC_EXE="${ANYCHATRELAY_EXE:-$(find_exe AnyChatRelay AnyChatRelay.exe)}" || { echo "AnyChatRelay.exe not built (dotnet build stubs/AnyChatRelay/AnyChatRelay.csproj)" >&2; exit 1; }
mono "$AC_EXE" 8906 127.0.0.1 >"$RUN/anychatrelay.log" 2>&1 &
echo $! >"$RUN/anychatrelay.pid"
for _ in $(seq 1 100); do
    grep -q "listening on" "$RUN/anychatrelay.log" 2>/dev/null && break
    kill -0 "$(cat "$RUN/anychatrelay.pid")" 2>/dev/null || break
    sleep 0.1
done
if ! grep -q "listening on" "$RUN/anychatrelay.log" 2>/dev/null; then
    echo "AnyChat relay did not start on 127.0.0.1:8906; log: $RUN/anychatrelay.log" >&2
    cat "$RUN/anychatrelay.log" >&2
    exit 1
fi
echo "anychatrelay pid $(cat "$RUN/anychatrelay.pid") on 127.0.0.1:8906 (log $RUN/anychatrelay.log)"
