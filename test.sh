#!/usr/bin/env bash
# The README's build and test command: builds the solution (every part, the tests and the
# examples), runs the xunit tests under Mono and ends with one line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build ServoSuite.sln -c Release -nologo -v quiet || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all
mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -nologo | tee /tmp/xunit-out.$$
rc=$?
line=$(grep -E '^=== TEST EXECUTION SUMMARY ===' -A 50 /tmp/xunit-out.$$ | grep -E 'Total: ' | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
rm -f /tmp/xunit-out.$$
passed=$(( ${total:-0} - ${failed:-0} )); failed=${failed:-0}
[ -z "$line" ] && failed=1
echo "$passed passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
