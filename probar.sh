#!/bin/bash
# Compila y pasa las pruebas: levanta el sustituto de SQL Server sobre una base nueva con el esquema
# (db/) y ejecuta dotnet test con Mono bajo xvfb.
set -e
RAIZ=$(cd "$(dirname "$0")" && pwd)
DATOS=$(mktemp -d)
dotnet build "$RAIZ/Digitalizacion.slnx" -nologo -v q
dotnet "$RAIZ/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" 14330 "$DATOS/pruebas.db" "$RAIZ/db/general.sql" "$RAIZ/db/proyecto.sql" > "$DATOS/sqlserver.log" 2>&1 &
SERVIDOR=$!
trap 'kill $SERVIDOR; rm -rf "$DATOS"' EXIT
until grep -q listo "$DATOS/sqlserver.log"; do
    kill -0 $SERVIDOR 2>/dev/null || { cat "$DATOS/sqlserver.log"; exit 1; }
    sleep 0.2
done
PATH="$RAIZ/stubs/herramientas:$PATH" MONO_IOMAP=all xvfb-run -a dotnet test "$RAIZ/Digitalizacion.slnx" --no-build "$@"
