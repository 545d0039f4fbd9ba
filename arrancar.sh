#!/bin/bash
# Arranca el programa con la muestra: compila, rehace la carpeta run/ (imagenes del lote, proyecto,
# programas externos), levanta el sustituto de SQL Server con el esquema y la muestra, y abre el
# programa con run/ como carpeta de trabajo. Sin pantalla: xvfb-run -a ./arrancar.sh
set -e
RAIZ=$(cd "$(dirname "$0")" && pwd)
RUN="$RAIZ/run"
dotnet build "$RAIZ/Digitalizacion.slnx" -nologo -v q
bash "$RAIZ/stubs/muestra/preparar.sh" "$RUN"
SERVIDOR=$(bash "$RAIZ/stubs/SqlServer/levantar.sh" "$RUN/sqlserver.log" "$RUN/datos.db" "$RAIZ/db/general.sql" "$RAIZ/db/proyecto.sql" \
    "$RAIZ/stubs/muestra/muestra.sql" "$RUN/proyectos.sql")
trap 'kill $SERVIDOR' EXIT
cd "$RUN"
PATH="$RAIZ/stubs/herramientas:$PATH" MONO_IOMAP=all mono "$RAIZ/src/bin/Debug/net48/Digitalizacion.exe"
