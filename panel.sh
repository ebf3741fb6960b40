#!/usr/bin/env bash
# Starts the panel (GartaTec) on 127.0.0.1: MariaDB (started here only when not running), a
# fresh database loaded from src/App_Data/schema.sql and seed.sql, the Mono FastCGI host and nginx.
#   ./panel.sh start | stop      (a second "start" first stops what the first one started)
# Port: GARTATEC_PORT (default 8080); the FastCGI host listens on GARTATEC_FCGI_PORT (default 9091).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
src="$here/GartaTec/src"
run="$here/run"
port="${GARTATEC_PORT:-8080}"
fcgi="${GARTATEC_FCGI_PORT:-9091}"

stop() {
  for p in nginx fastcgi mariadb; do
    if [ -f "$run/$p.pid" ]; then
      pid=$(cat "$run/$p.pid")
      kill "$pid" 2>/dev/null || true
      for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
      rm -f "$run/$p.pid"
    fi
  done
}

start() {
  mkdir -p "$run/nginx" /tmp/gartatec/mail
  if ! mysqladmin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    mysqld_safe --skip-syslog >"$run/mariadb.log" 2>&1 &
    for _ in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 0.5; done
    cat /run/mysqld/mysqld.pid >"$run/mariadb.pid"
  fi
  mysql <<SQL
DROP DATABASE IF EXISTS gartatec;
CREATE DATABASE gartatec CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'gartatec'@'localhost' IDENTIFIED BY 'gartatec';
CREATE USER IF NOT EXISTS 'gartatec'@'127.0.0.1' IDENTIFIED BY 'gartatec';
GRANT ALL ON gartatec.* TO 'gartatec'@'localhost';
GRANT ALL ON gartatec.* TO 'gartatec'@'127.0.0.1';
SQL
  mysql gartatec <"$src/App_Data/schema.sql"
  mysql gartatec -e "SET @webroot='$src'; SOURCE $src/App_Data/seed.sql;"
  rm -f "$src/App_Data/CustomNavBar.txt" "$src/App_Data/RENVENIXCustomStyleSheet.txt"
  MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:"$src" --socket=tcp:127.0.0.1:"$fcgi" \
    >"$run/fastcgi.log" 2>&1 &
  echo $! >"$run/fastcgi.pid"
  cat >"$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log $run/nginx/access.log;
  client_body_temp_path $run/nginx;
  fastcgi_temp_path $run/nginx;
  server {
    listen 127.0.0.1:$port;
    root $src;
    index Default.aspx;
    location ~ ^/(App_Data|App_GlobalResources|bin)/ { deny all; }
    location / { try_files \$uri \$uri/ @mono; }
    location ~ \.(aspx|ashx|axd|ascx|asmx|master)\$ { try_files /nonexistent @mono; }
    location @mono {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
CONF
  nginx -c "$run/nginx.conf" -p "$run"
  # the first request compiles the pages: wait for the sign-in page
  for _ in $(seq 120); do
    curl -fs -o /dev/null "http://127.0.0.1:$port/Default.aspx" && { echo "panel: http://127.0.0.1:$port/"; return; }
    sleep 1
  done
  echo "panel did not answer; see $run/fastcgi.log" >&2
  exit 1
}

case "${1:-start}" in
  start) stop; start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
