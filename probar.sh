#!/bin/bash
# Compila y pasa las pruebas: levanta el sustituto de SQL Server sobre una base nueva con el esquema
# (db/) y ejecuta dotnet test con Mono bajo xvfb.
set -e
RAIZ=$(cd "$(dirname "$0")" && pwd)
DATOS=$(mktemp -d)
dotnet build "$RAIZ/Digitalizacion.slnx" -nologo -v q
trap 'rm -rf "$DATOS"' EXIT
SERVIDOR=$(bash "$RAIZ/stubs/SqlServer/levantar.sh" "$DATOS/sqlserver.log" "$DATOS/pruebas.db" "$RAIZ/db/general.sql" "$RAIZ/db/proyecto.sql")
trap 'kill $SERVIDOR; rm -rf "$DATOS"' EXIT
PATH="$RAIZ/stubs/herramientas:$PATH" MONO_IOMAP=all xvfb-run -a dotnet test "$RAIZ/Digitalizacion.slnx" --no-build "$@"
