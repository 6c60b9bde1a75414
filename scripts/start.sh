#!/usr/bin/env bash
# Starts VendorExtraNet on http://127.0.0.1:5000 (PostgreSQL first, see database.sh).
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
"$root/scripts/database.sh"
cd "$root/src/PelveTix.VendorExtraNet.Server"
ASPNETCORE_ENVIRONMENT="${ASPNETCORE_ENVIRONMENT:-Development}" exec dotnet run --urls http://127.0.0.1:5000
