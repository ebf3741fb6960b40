#!/usr/bin/env bash
# Builds every part, starts the panel (./panel.sh), runs the xunit tests, and stops the panel.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build GartaTec.slnx -v q -nologo
./panel.sh start
trap './panel.sh stop' EXIT
dotnet test tests/tests.csproj --no-build -nologo
