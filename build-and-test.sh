#!/usr/bin/env bash
# Builds every project into bin/ and runs all the tests under Mono, inside a virtual display for
# the WinForms tests. The tests start the directory and cloud stand-ins on 127.0.0.1 themselves.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Garrato.slnx
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
run_tests() { xvfb-run -a mono "$runner" bin/Garrato.Tests.dll -noshadow 2>&1 | tee "$log"; }
status=0
run_tests || status=$?
# Now and then Mono can't open the new virtual display; that is the machine's fault, not a test's,
# so the run is tried once more.
if grep -q "Could not open display" "$log"; then
  status=0
  run_tests || status=$?
fi
# xunit's summary as a plain "N passed, N failed" line.
awk '/Total:/ { gsub(",", ""); print $3 - $7 - $9 " passed, " $7 " failed, " $9 " skipped" }' "$log"
exit $status
