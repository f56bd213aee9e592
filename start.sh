#!/bin/bash
# Serves the site on http://127.0.0.1:${PORT:-8080}/ until stopped: nginx in front of fastcgi-mono-server4.
cd "$(dirname "$0")" && root=$PWD
port=${PORT:-8080}
fcgi=$((port + 1))
[ -f App_Data/WEBADMIN.db ] || sqlite3 App_Data/WEBADMIN.db < App_Data/WEBADMIN.sql || exit 1
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$fcgi &
nginx -c "$run/nginx.conf" &
wait
