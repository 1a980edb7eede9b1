#!/usr/bin/env bash
# Builds everything and runs all tests; ends with "N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build tests/Tests.csproj -c Release -nologo -v q "$@" || exit 1
RUNNER="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# Mono's file dialog hangs when the folder it remembers from an earlier run is gone.
rm -f "$HOME/.mono/mwf_config"
OUT=$(mktemp)
xvfb-run -a mono "$RUNNER" tests/bin/Release/net48/SelbeTia.Tests.dll -noshadow -parallel none 2>&1 | tee "$OUT"
SUMMARY=$(grep -E "Total: [0-9]+" "$OUT" | tail -1)
rm -f "$OUT"
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$SUMMARY")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$SUMMARY")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$SUMMARY")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$SUMMARY")
total=${total:-0}; failed=${failed:-0}; errors=${errors:-0}; skipped=${skipped:-0}
[ -n "$SUMMARY" ] || errors=1
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
