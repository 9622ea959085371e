#!/usr/bin/env bash
# Builds the service, creates the database when it is missing, and serves it through
# fastcgi-mono-server4 behind nginx on 127.0.0.1. Ctrl-C (or the end of this script) stops both.
set -euo pipefail
cd "$(dirname "$0")"
ROOT="$(pwd)"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"
RUN="$(mktemp -d)"

dotnet build src/Galdator.WCF.csproj -v quiet -nologo
[ -f src/App_Data/Galdator.db ] || sqlite3 src/App_Data/Galdator.db < src/App_Data/Galdator.sql

cat > "$RUN/nginx.conf" <<CONF
user $(id -un) $(id -gn);
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN;
    fastcgi_temp_path $RUN;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT/src;
        # The wizard steps' document links (FICHIERS/ + name) lead to the service's upload folder
        # C:\temp\uploads: each backslash doubled for nginx, and doubled again for this heredoc.
        location /FICHIERS/ {
            alias "$ROOT/C:\\\\temp\\\\uploads/";
        }
        location / {
            fastcgi_split_path_info ^(.+?\.svc)(/.*)\$;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO \$fastcgi_path_info;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" /printlog=false > "$RUN/fastcgi.log" 2>&1 &
FASTCGI_PID=$!
nginx -c "$RUN/nginx.conf" -g "daemon off;" &
NGINX_PID=$!
trap 'kill $NGINX_PID $FASTCGI_PID 2>/dev/null; wait 2>/dev/null; rm -rf "$RUN"' EXIT INT TERM

echo "http://127.0.0.1:$PORT/GaldatorServices.svc/"
wait
