#!/usr/bin/env bash
# Builds every project into bin/ and runs all the tests under Mono, inside a virtual display for
# the WinForms tests. The tests start the directory and cloud stand-ins on 127.0.0.1 themselves.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Garrato.slnx
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
xvfb-run -a mono "$runner" bin/Garrato.Tests.dll -noshadow | tee "$log" || status=$?
# xunit's summary as a plain "N passed, N failed" line.
awk '/Total:/ { gsub(",", ""); print $3 - $7 - $9 " passed, " $7 " failed, " $9 " skipped" }' "$log"
exit $status
