#!/usr/bin/env bash
# Starts what the program needs on 127.0.0.1: MariaDB (installed from Debian's packages when
# missing), the SMTP debugging server (aiosmtpd, which prints each mail to .run/smtp.log) and the
# SMS gateway stand-in (stubs/sms_gateway.py, which records each text in .run/sms.log).
# Then: "test" builds and runs every test; "start" serves the web app on http://127.0.0.1:5000.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$(pwd)
mkdir -p .run
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_up() { for _ in $(seq 60); do up "$1" && return 0; sleep 1; done; echo "port $1 did not open" >&2; return 1; }

need=()
command -v mariadbd >/dev/null || need+=(mariadb-server)
/usr/bin/python3 -c 'import aiosmtpd' 2>/dev/null || need+=(python3-aiosmtpd)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

if ! up 3306; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  nohup mariadbd-safe --bind-address=127.0.0.1 --port=3306 >.run/mariadb.log 2>&1 &
  wait_up 3306
fi
mariadb -e "CREATE USER IF NOT EXISTS 'vendorsite'@'localhost' IDENTIFIED BY 'vendorsite';
  CREATE USER IF NOT EXISTS 'vendorsite'@'127.0.0.1' IDENTIFIED BY 'vendorsite';
  GRANT ALL ON \`vendorsite%\`.* TO 'vendorsite'@'localhost';
  GRANT ALL ON \`vendorsite%\`.* TO 'vendorsite'@'127.0.0.1';"

if ! up 2525; then
  nohup /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >>.run/smtp.log 2>&1 &
  wait_up 2525
fi
if ! up 5080; then
  nohup /usr/bin/python3 -u stubs/sms_gateway.py 5080 "$root/.run/sms.log" >>.run/sms_gateway.log 2>&1 &
  wait_up 5080
fi

case "${1:-}" in
  test) dotnet test tests/Tests.csproj ;;
  start) dotnet run --project 003_AspNetCore/src --urls http://127.0.0.1:5000 ;;
  *) echo "usage: bash scripts/run.sh test|start" >&2; exit 2 ;;
esac
