#!/usr/bin/env bash
# Installs and starts PostgreSQL if needed, creates the role and database named in
# appsettings.json and loads db/schema.sql. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"
conn=$(grep -o '"DefaultConnection": *"[^"]*"' ../DrugsManagerAPI/appsettings.json)
part() { echo "$conn" | grep -o "$1=[^;\"]*" | cut -d= -f2; }
db=$(part Database); user=$(part Username); pass=$(part Password)

if ! command -v pg_lsclusters >/dev/null; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
pg_lsclusters -h | while read -r ver name _; do pg_ctlcluster "$ver" "$name" start || true; done

as_pg() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -tAc "$1"; }
[ "$(as_pg "SELECT 1 FROM pg_roles WHERE rolname='$user'")" = 1 ] ||
    as_pg "CREATE ROLE \"$user\" LOGIN PASSWORD '$pass'"
[ "$(as_pg "SELECT 1 FROM pg_database WHERE datname='$db'")" = 1 ] ||
    as_pg "CREATE DATABASE \"$db\" OWNER \"$user\""
PGOPTIONS="-c client_min_messages=warning" PGPASSWORD="$pass" psql -q -v ON_ERROR_STOP=1 -h localhost -U "$user" -d "$db" -f schema.sql
