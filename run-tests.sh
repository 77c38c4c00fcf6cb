#!/usr/bin/env bash
# Builds the solution and runs every test under Mono; prints "N passed, N failed" last.
set -u
cd "$(dirname "$0")"
dotnet build JetAdvice.sln -nologo -v q || exit 1
export MONO_IOMAP=all
# the local event log keeps one file an entry and counts them for each new one: a fresh log a run
rm -rf tests/bin/eventlog
export MONO_EVENTLOG_TYPE="local:$PWD/tests/bin/eventlog"
out=tests/bin/results.xml
rm -f "$out"
mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
  tests/bin/Debug/net48/JetAdvice.Tests.dll -noshadow -xml "$out" "$@"
rc=$?
[ -f "$out" ] || { echo "0 passed, 1 failed"; exit 1; }
passed=$(grep -o 'passed="[0-9]*"' "$out" | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$out" | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $rc
