#!/usr/bin/env bash
# Starts the DatabaseService stand-in: MariaDB, the seed and procedures of lms.sql (loaded afresh), then the
# stand-in server in the background (log: stubs/DatabaseService/server.log, its process id in server.pid, which
# the next start ends). Waits until it answers.
set -e
here=$(cd "$(dirname "$0")" && pwd)
service mariadb start >/dev/null
mysql -u root < "$here/lms.sql"
[ -f "$here/server.pid" ] && kill "$(cat "$here/server.pid")" 2>/dev/null || true
dotnet build "$here/DatabaseService.csproj" -v q -nologo >/dev/null
nohup dotnet "$here/bin/Debug/net10.0/DatabaseService.dll" > "$here/server.log" 2>&1 &
echo $! > "$here/server.pid"
for i in $(seq 1 50); do
  curl -s -o /dev/null "http://127.0.0.1:${LMS_UPDATE_PORT:-7056}/PDA_SETUP/PDA_Version.xml" && exit 0
  sleep 0.2
done
echo "DatabaseService stand-in did not start; see $here/server.log" >&2
exit 1
