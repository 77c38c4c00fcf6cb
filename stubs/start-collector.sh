#!/usr/bin/env bash
# Starts the data collector with the stand-ins it needs here, all on loopback addresses:
#   printers  snmpsimd serving stubs/Printer/public.snmprec on 127.0.0.51 and 127.0.0.52 (UDP 161)
#   DesignJet python3's http.server serving stubs/DesignJet on 127.0.0.58:80
#   server    the central server stand-in (stubs/Server) on http://127.0.0.50:8080/service1.svc
#   collector DalleVo.JetAdvice.DataCollector.exe in the foreground, traps on UDP 162
# Usage: bash stubs/start-collector.sh [RUN_FOLDER]   (default /tmp/jetadvice-run; needs root for
# ports 80, 161 and 162). The stand-ins log to RUN_FOLDER/*.log. Queue work by copying request files from stubs/Requests into
# RUN_FOLDER/server/inbox/; replies appear in RUN_FOLDER/server/outbox/. Ctrl+C stops everything.
set -u
cd "$(dirname "$0")/.."
repo=$PWD
run=$(mkdir -p "${1:-/tmp/jetadvice-run}" && cd "${1:-/tmp/jetadvice-run}" && pwd)
server_url=http://127.0.0.50:8080/service1.svc

dotnet build -nologo -v q DalleVo.JetAdvice.DataCollector/DalleVo.JetAdvice.DataCollector.csproj || exit 1
dotnet build -nologo -v q stubs/Server/JetAdvice.ServerStub.csproj || exit 1

pids=()
stop() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null; done; }
trap stop EXIT
trap 'exit 130' INT TERM

mkdir -p "$run/printer" "$run/printer-cache" "$run/server" "$run/collector" "$run/eventlog"
cp stubs/Printer/public.snmprec "$run/printer/"
chmod -R a+rwX "$run/printer" "$run/printer-cache"   # snmpsimd runs as nobody
snmpsimd --data-dir="$run/printer" --cache-dir="$run/printer-cache" \
  --agent-udpv4-endpoint=127.0.0.51:161 --agent-udpv4-endpoint=127.0.0.52:161 \
  --process-user=nobody --process-group=nogroup >"$run/snmpsimd.log" 2>&1 &
pids+=($!)
# python3 -m http.server, less its reverse DNS look-up of the bound address (socket.getfqdn)
python3 -c "import runpy, socket; socket.getfqdn = lambda name='': name; runpy.run_module('http.server', run_name='__main__')" \
  80 --bind 127.0.0.58 --directory "$repo/stubs/DesignJet" >"$run/designjet.log" 2>&1 &
pids+=($!)
mono stubs/Server/bin/Debug/net48/JetAdvice.ServerStub.exe "$server_url" "$run/server" >"$run/server.log" 2>&1 &
pids+=($!)
for i in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.50/8080) 2>/dev/null && break; sleep 0.5; done

settings="$run/collector/DataCollector.settings"
if [ ! -f "$settings" ]; then
  cat >"$settings" <<EOF
ServerURL1=$server_url
AccountName=Demo Account
ClientIP=127.0.0.1
ClientName=demo-collector
ClientVersion=1.0
UseWinLogin=False
EOF
fi

echo "Queue work: cp stubs/Requests/<file>.xml $run/server/inbox/  - replies: $run/server/outbox/ (server log: $run/server.log)"
MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$run/eventlog" \
  mono DalleVo.JetAdvice.DataCollector/bin/Debug/net48/DalleVo.JetAdvice.DataCollector.exe "$settings"
