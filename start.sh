#!/bin/bash
# Builds the site's assemblies into src/Bin, prepares PostgreSQL and serves src/ on http://127.0.0.1:8080/
# (Mono's FastCGI server behind nginx). The servers keep running in the background.
set -e
cd "$(dirname "$0")"
if ! dpkg -s mono-complete mono-fastcgi-server4 nginx-light > /dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light
fi
dotnet build lib/Caltavan.Inv.csproj
dotnet build stubs/Stubs.csproj

service postgresql start
if [ -z "$(runuser -u postgres -- psql -tAc "select 1 from pg_roles where rolname = 'inventario'")" ]; then
    runuser -u postgres -- psql -c "create role inventario login password 'inventario'"
    runuser -u postgres -- createdb -O inventario inventario
    PGPASSWORD=inventario psql -h 127.0.0.1 -U inventario -d inventario -v ON_ERROR_STOP=1 -q -f src/App_Data/inventario.sql
fi

mkdir -p .run
pkill -f "fastcgi-mono-server4.exe|master process nginx -p" && sleep 1
cat > .run/nginx.conf <<CONF
pid $PWD/.run/nginx.pid;
error_log $PWD/.run/nginx.log;
events {}
http {
    access_log off;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > .run/mono.log 2>&1 &
nginx -p "$PWD/.run" -c nginx.conf
for i in $(seq 120); do
    curl -s -o /dev/null -f http://127.0.0.1:8080/Login.aspx && echo "Site on http://127.0.0.1:8080/" && exit 0
    sleep 1
done
echo "The site did not answer; see .run/mono.log" >&2
exit 1
