#!/usr/bin/env bash
# Installs what is missing (Mono, Xvfb, gnuplot), builds the program, its tests and the stand-ins
# under stubs/ (README "Stand-ins"), and runs the tests.
# Prints "N passed, F failed" on a line of its own and exits non-zero on any failure.
set -uo pipefail
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v gnuplot >/dev/null || need="$need gnuplot"
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null || exit 1
fi
dotnet build tests/ProAna3D.Tests -nologo -v q || exit 1
for stub in gnuplot regedit; do dotnet build stubs/$stub -nologo -v q || exit 1; done
# The program starts "\regedit.exe" (empty Windows folder), which Mono runs as /regedit.exe.
cp stubs/regedit/bin/regedit.exe /regedit.exe || echo "note: regedit.exe not placed at /regedit.exe"
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
# The main window opens the files named on its command line: the test assembly is the only one.
out=$(xvfb-run -a mono "$runner" "$PWD/tests/ProAna3D.Tests/bin/Debug/net48/ProAna3D.Tests.dll" 2>&1)
echo "$out"
summary=$(echo "$out" | grep -E 'Total: [0-9]+' | tail -n 1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed)) passed, $failed failed"
[ "$failed" = 0 ] && [ "$errors" = 0 ]
