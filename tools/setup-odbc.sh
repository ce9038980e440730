#!/bin/bash
# Sets up the database that File > Open from Database reads on this kind of machine: MariaDB on 127.0.0.1 with
# the plans of tools/odbc/plans.sql in the database hpvsolo, the user hpv (password hpv-odbc) for localhost and
# 127.0.0.1, and the ODBC data source HPVSolo (no credentials, so the program asks for them) in /etc/odbc.ini
# for unixODBC and in Mono's registry, where the program lists data sources. Run as root.
# "setup-odbc.sh stop" stops the server.
set -e
PID=/run/mysqld/mysqld.pid
if [ "$1" = stop ]; then
	[ -f $PID ] && kill "$(cat $PID)" && while [ -f $PID ]; do sleep 0.2; done
	exit 0
fi
cd "$(dirname "$0")"
if ! command -v mariadbd >/dev/null || ! odbcinst -q -d -n "MariaDB Unicode" >/dev/null 2>&1; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update -qq
	apt-get install -y -qq mariadb-server odbc-mariadb unixodbc >/dev/null
fi
[ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
mkdir -p /run/mysqld && chown mysql /run/mysqld
if ! mariadb-admin ping >/dev/null 2>&1; then
	mariadbd --user=mysql --bind-address=127.0.0.1 >/var/log/hpv-mariadb.log 2>&1 &
	for i in $(seq 50); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 0.2; done
fi
mariadb <<'EOF'
CREATE DATABASE IF NOT EXISTS hpvsolo CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'hpv'@'localhost' IDENTIFIED BY 'hpv-odbc';
CREATE USER IF NOT EXISTS 'hpv'@'127.0.0.1' IDENTIFIED BY 'hpv-odbc';
GRANT SELECT ON hpvsolo.* TO 'hpv'@'localhost', 'hpv'@'127.0.0.1';
EOF
mariadb hpvsolo < odbc/plans.sql
odbcinst -i -s -l -r >/dev/null <<'EOF'
[HPVSolo]
Driver=MariaDB Unicode
Server=127.0.0.1
Port=3306
Database=hpvsolo
EOF
# Mono keeps the registry in files: a User DSN (ODBC Data Sources and its own key) and the driver list.
reg() {
	local key=$1; shift; mkdir -p "$key"
	{ echo "<values>"; for v in "$@"; do echo "<value name=\"${v%%=*}\" type=\"string\">${v#*=}</value>"; done
	  echo "</values>"; } > "$key/values.xml"
}
DRIVER=$(dpkg -L odbc-mariadb | grep '/libmaodbc.so$')
HKCU=~/.mono/registry/CurrentUser/software/odbc/odbc.ini HKLM=/etc/mono/registry/LocalMachine/software/odbc/odbcinst.ini
reg "$HKCU/odbc data sources" "HPVSolo=MariaDB Unicode"
reg "$HKCU/hpvsolo" "Driver=$DRIVER" "Server=127.0.0.1" "Database=hpvsolo" "LastUser=hpv"
reg "$HKLM/odbc drivers" "MariaDB Unicode=Installed"
reg "$HKLM/mariadb unicode" "Driver=$DRIVER"
echo "ODBC data source HPVSolo ready (user hpv, password hpv-odbc)"
