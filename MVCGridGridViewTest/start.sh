#!/usr/bin/env bash
# Serves the site at http://127.0.0.1:8080/: Mono's FastCGI server on 127.0.0.1:9000 behind nginx.
# Ctrl+C, or ending this script, stops both.
set -e
site=$(cd "$(dirname "$0")/src" && pwd)
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log $run/access.log;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    scgi_temp_path $run/scgi;
    uwsgi_temp_path $run/uwsgi;
    server {
        listen 127.0.0.1:8080;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
mono=$!
nginx -e "$run/error.log" -p "$run" -c "$run/nginx.conf" &
web=$!
trap 'kill $web $mono 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
wait
