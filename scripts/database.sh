#!/usr/bin/env bash
# Starts the local PostgreSQL 15 cluster when it is down and creates the role and the database of
# VendorExtraNet when they are missing (user, password and database: vendorextranet).
set -euo pipefail

as_postgres() {
    if [ "$(id -u)" = 0 ]; then su postgres -c "$1"; else sudo -u postgres sh -c "$1"; fi
}

if ! pg_lsclusters --no-header | grep -q '^15 \+main .*online'; then
    if [ "$(id -u)" = 0 ]; then pg_ctlcluster 15 main start; else sudo pg_ctlcluster 15 main start; fi
fi

if ! as_postgres "psql -tAc \"select 1 from pg_roles where rolname = 'vendorextranet'\"" | grep -q 1; then
    as_postgres "psql -c \"create role vendorextranet login createdb password 'vendorextranet'\""
fi

if ! as_postgres "psql -tAc \"select 1 from pg_database where datname = 'vendorextranet'\"" | grep -q 1; then
    as_postgres "createdb -O vendorextranet vendorextranet"
fi
