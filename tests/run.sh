#!/usr/bin/env bash
# Builds the libraries, the stand-ins and the tests, and runs the tests under Mono. Needs the
# README's MariaDB database and a display (DISPLAY).
set -u
cd "$(dirname "$0")/.."
dotnet build Infra.slnx -nologo -v q || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow | tee tests/bin/wynik.txt
kod=${PIPESTATUS[0]}
awk -F'[:,] *' '/Total:/ { print "tests: " $2 - $4 - $6 - $8 " passed, " $4 + $6 " failed" }' tests/bin/wynik.txt
exit "$kod"
