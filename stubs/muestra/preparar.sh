#!/bin/bash
# Prepara la carpeta de trabajo de la muestra (se rehace entera): imagenes del lote y su copia de
# importacion, el proyecto con las rutas de esta maquina, y los programas externos donde el
# programa los busca (colocar.sh). Uso: preparar.sh <carpeta> (el programa se arranca con ella como directorio).
set -e
RAIZ=$(cd "$(dirname "$0")/../.." && pwd)
RUN=$(mkdir -p "$1" && cd "$1" && pwd)
ZXING="$RAIZ/LibreriaCadenaProduccion/bin/Debug/net48/zxing.dll"
rm -rf "$RUN/imagenes" "$RUN/importacion" "$RUN/C:" "$RUN"/C:\\* "$RUN/datos.db"
mkdir -p "$RUN/imagenes/1" "$RUN/importacion/LOTE0001" "$RUN/descargas"

# Paginas A4 a 200 ppp (1654x2339), como las da el escaner. Paginas 1 y 5: caratulas con el numero
# de historia en codigo de barras.
for n in 1 2 3 4 5 6 7 8; do
    f="$RUN/imagenes/1/IMG0000$n.tif"
    convert -size 1654x2339 xc:white -fill black -pointsize 96 -draw "text 160,320 'Página $n'" -draw "rectangle 160,600 1480,$((600 + 120 * n))" -density 200 -units PixelsPerInch -type Grayscale -depth 8 -compress lzw "$f"
done
for par in "1 1001" "5 1002"; do
    set -- $par
    csharp -r:System.Drawing -r:"$ZXING" -e "var w = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 1000, Height = 300 } }; using (var b = w.Write(\"$2\")) b.Save(\"$RUN/codigo.png\");"
    convert "$RUN/imagenes/1/IMG0000$1.tif" "$RUN/codigo.png" -geometry +320+1400 -composite -type Grayscale -depth 8 -compress lzw "$RUN/imagenes/1/IMG0000$1.tif"
done
rm -f "$RUN/codigo.png"
cp "$RUN"/imagenes/1/*.tif "$RUN/importacion/LOTE0001/"

cat > "$RUN/proyectos.sql" <<SQL
INSERT INTO proyectos (CodigoProyecto, NombreProyecto, NombreBaseDatos, RutaImagenes, RutaImportacion) VALUES ('P01', 'Proyecto de muestra', 'Proyecto01', '$RUN/imagenes', '$RUN/importacion')
GO
SQL

bash "$RAIZ/stubs/herramientas/colocar.sh" "$RUN"
