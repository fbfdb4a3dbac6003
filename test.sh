#!/bin/bash
# Builds everything, starts the site and the integration API stand-in (./start.sh), runs all the
# tests under Mono, then stops what it started.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

dotnet build LeadApi.sln -nologo -v q
./start.sh
trap ./stop.sh EXIT
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mono "$runner" tests/LeadApi.Tests/bin/Debug/net48/LeadApi.Tests.dll
