#!/bin/bash
# Builds everything, then runs the tests under Mono (xvfb-run, MONO_IOMAP=all, a fresh
# XDG_CONFIG_HOME). The last line printed is "N passed, N failed"; the exit code is non-zero when
# a test fails or none ran.
cd "$(dirname "$0")/.."
dotnet build tests/HPVSolo.Tests/HPVSolo.Tests.csproj -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 0 failed"; exit 1; }
# The stand-ins of the Windows libraries the program calls, beside the program in the install folder and in the
# tests' folder.
for lib in wininet:wininet shell32:shell32 user32:User32 kernel32:kernel32; do
  gcc -shared -fPIC -o 001_VelvarioHPVSolo/bin/lib${lib#*:}.so stubs/${lib%:*}/${lib%:*}.c -lgdiplus &&
    cp 001_VelvarioHPVSolo/bin/lib${lib#*:}.so tests/HPVSolo.Tests/bin/ || { echo "0 passed, 0 failed"; exit 1; }
done
PKGS=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
RUNNER="$PKGS/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
export XDG_CONFIG_HOME=$(mktemp -d)
LOG=$(mktemp)
# A test that hangs ends the run instead of the CI job: timeout stops mono itself, which would otherwise keep the pipe
# to tee open.
xvfb-run -a timeout -k 10 1800 mono "$RUNNER" tests/HPVSolo.Tests/bin/HPVSolo.Tests.dll -parallel none -noshadow -verbose "$@" 2>&1 | tee "$LOG"
rc=${PIPESTATUS[0]}
line=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$LOG" | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/'); skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -z "$line" ] && { total=0; errors=0; failed=0; skipped=0; }
# Mono can crash while it unloads the tests' domain after the last test (libgdiplus freeing a font twice as the
# finalizers run), before the summary is printed; the verbose lines then give the counts.
if [ -z "$line" ] && grep -q '^  Finished: ' "$LOG"; then
  total=$(grep -c '\[FINISHED\]' "$LOG"); failed=$(grep -c '\[FAIL\]' "$LOG"); skipped=$(grep -c '\[SKIP\]' "$LOG")
  echo "mono ended with $rc after the last test"; rc=$((failed > 0))
fi
passed=$((total - failed - skipped))
echo "$passed passed, $((failed + errors)) failed"
[ "$total" -gt 0 ] || exit 1
exit $rc
