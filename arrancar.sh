#!/bin/bash
# Arranca el programa con la muestra: compila, rehace la carpeta run/ (imagenes del lote, proyecto,
# programas externos), levanta el sustituto de SQL Server con el esquema y la muestra, y abre el
# programa con run/ como carpeta de trabajo. Sin pantalla: xvfb-run -a ./arrancar.sh
set -e
RAIZ=$(cd "$(dirname "$0")" && pwd)
RUN="$RAIZ/run"
dotnet build "$RAIZ/Digitalizacion.slnx" -nologo -v q
bash "$RAIZ/stubs/muestra/preparar.sh" "$RUN"
dotnet "$RAIZ/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" 14330 "$RUN/datos.db" "$RAIZ/db/general.sql" "$RAIZ/db/proyecto.sql" \
    "$RAIZ/stubs/muestra/muestra.sql" "$RUN/proyectos.sql" > "$RUN/sqlserver.log" 2>&1 &
SERVIDOR=$!
trap 'kill $SERVIDOR' EXIT
until grep -q listo "$RUN/sqlserver.log"; do
    kill -0 $SERVIDOR 2>/dev/null || { cat "$RUN/sqlserver.log"; exit 1; }
    sleep 0.2
done
cd "$RUN"
PATH="$RAIZ/stubs/herramientas:$PATH" MONO_IOMAP=all mono "$RAIZ/src/bin/Debug/net48/Digitalizacion.exe"
