#!/usr/bin/env bash
# Builds DrameTec.Flyout2, puts the dll into the site's bin/ and serves the site (example/ unless
# a folder is given) at http://127.0.0.1:$PORT/ (default 8080): nginx in front, standing where IIS
# would be, and fastcgi-mono-server4 on PORT+1 running the ASP.NET pages. Ctrl-C or killing this
# script stops both.
set -eu
top=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${1:-$top/example}" && pwd)
port=${PORT:-8080}
run=$(mktemp -d)

dotnet build "$top/src" -c Release --nologo -v q -o "$run/build" >&2
mkdir -p "$site/bin"
cp "$run/build/DrameTec.Flyout2.dll" "$site/bin/"

cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
events {}
http {
	access_log off;
	server {
		listen 127.0.0.1:$port;
		root $site;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_index Default.aspx;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$((port + 1));
		}
	}
}
CONF

trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 1)) &
nginx -e stderr -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
echo "serving $site at http://127.0.0.1:$port/" >&2
wait
