#!/bin/bash
# Arranca el sustituto de SQL Server en 127.0.0.1:14330, en segundo plano, espera a que escuche y
# escribe su PID. Uso: levantar.sh <registro> <fichero.db> [scripts T-SQL...]
REGISTRO=$1
shift
dotnet "$(dirname "$0")/bin/Debug/net10.0/SqlServer.dll" 14330 "$@" > "$REGISTRO" 2>&1 &
until grep -q listo "$REGISTRO"; do
    kill -0 $! 2>/dev/null || { cat "$REGISTRO" >&2; exit 1; }
    sleep 0.2
done
echo $!
