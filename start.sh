#!/usr/bin/env bash
# Starts the admin site in place from src/WebRoot on 127.0.0.1:$PORT (default 8080); Ctrl+C stops it.
# Build first (see README). fastcgi-mono-server4 runs the site, nginx serves it on the port.
set -e
cd "$(dirname "$0")"
SITE="$(pwd)/src/WebRoot"
PORT="${PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-$((PORT + 1000))}"
RUN="$(mktemp -d)"
chmod 755 "$RUN"  # nginx workers write request bodies there
cat > "$RUN/nginx.conf" <<EOF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { }
http {
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $RUN/body; fastcgi_temp_path $RUN/fastcgi; proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi; scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
EOF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI_PORT" &
FCGI=$!
nginx -e "$RUN/error.log" -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null; rm -rf "$RUN"' INT TERM EXIT
echo "z-admin: http://127.0.0.1:$PORT/z-admin/Default.aspx"
wait
