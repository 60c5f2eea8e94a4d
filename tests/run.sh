#!/usr/bin/env bash
# Builds both projects and the tests, starts the PostgreSQL stand-in, runs every test under Xvfb.
set -eu
cd "$(dirname "$0")/.."
bash stubs/postgres/start.sh
export PGHOST=127.0.0.1 PGUSER=postgres PGPASSWORD=dmsarchiw MONO_IOMAP=all
dotnet build tests/DMSArchiw.Tests.csproj -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
status=0
# The program keeps its settings in the user's registry (Mono: ~/.mono/registry): the tests get their own.
export HOME=$(mktemp -d)
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/DMSArchiw.Tests.dll -parallel none -noshadow -xml tests/bin/wyniki.xml "$@" || status=$?
python3 -c "import xml.etree.ElementTree as E; a=E.parse('tests/bin/wyniki.xml').getroot().find('assembly'); t=int(a.get('total')); f=int(a.get('failed'))+int(a.get('errors')); print('%d passed, %d failed' % (int(a.get('passed')), f))"
exit $status
