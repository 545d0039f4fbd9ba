#!/bin/bash
# Pone en la carpeta de trabajo del programa (su directorio actual al arrancar) los programas que
# busca alli: la carpeta herramientas y el mogrify de la ruta fija de Windows de frmVerificacion.
# Mono comprueba ese nombre tal cual (con barras invertidas), ejecuta la ruta con barras normales y
# cambia a la carpeta de trabajo dejando la barra invertida final. Uso: colocar.sh <carpeta>
set -e
AQUI=$(cd "$(dirname "$0")" && pwd)
cd "$1"
ln -sfn "$AQUI" herramientas
IM='C:/Archivos de programa/ImageMagick-6.8.7-Q8'
mkdir -p "$IM" "$IM\\"
ln -sfn "$AQUI/mogrify" "$IM/mogrify"
ln -sfn "$AQUI/mogrify" "${IM//\//\\}\\mogrify"
