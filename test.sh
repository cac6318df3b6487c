#!/usr/bin/env bash
# The README's build and test command: builds the solution (every part, the tests and the
# examples), runs the xunit tests under Mono and ends with one line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build ServoSuite.sln -c Release -nologo -v quiet || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
# -noappdomain: unloading the test AppDomain now and then aborts Mono's timer thread, which
# kills the runner before it prints its summary.
mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -noappdomain -nologo | tee /tmp/xunit-out.$$
rc=$?
line=$(grep -A 50 '=== TEST EXECUTION SUMMARY ===' /tmp/xunit-out.$$ | grep -E 'Total: ' | tail -1)
rm -f /tmp/xunit-out.$$
num() { sed -nE "s/.*$1: ([0-9]+).*/\1/p" <<<"$line"; }
total=$(num Total); failed=$(( $(num Failed) + $(num Errors) )); skipped=$(num Skipped)
passed=$(( ${total:-0} - failed - ${skipped:-0} ))
[ -z "$line" ] && failed=1
echo "$passed passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
