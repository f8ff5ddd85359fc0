#!/usr/bin/env bash
# Builds the solution and runs its tests on a local PostgreSQL server (installed and started here when
# it is missing or stopped). Exits non-zero when the build or a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."

if [ ! -x /usr/lib/postgresql/15/bin/postgres ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
if ! pg_lsclusters -h | grep -q '^15 \+main'; then
  pg_createcluster 15 main >/dev/null
fi
if ! pg_lsclusters -h | grep -q '^15 \+main .* online'; then
  pg_ctlcluster 15 main start
fi
for i in $(seq 1 30); do
  su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1 && break
  sleep 1
done

password=${PELNEZA_TEST_PASSWORD:-pelneza}
port=$(pg_lsclusters -h | awk '$1 == "15" && $2 == "main" { print $3 }')
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<SQL
ALTER USER postgres WITH PASSWORD '$password';
SQL
export PELNEZA_TEST_DB="Host=localhost;Port=$port;Username=postgres;Password=$password"

dotnet test PelneZa.Core.sln
