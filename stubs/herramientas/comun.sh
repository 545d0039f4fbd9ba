# Comun a los sustitutos de programas externos de esta carpeta.
# ruta_local RUTA: la ruta de Windows que da el programa, en la forma de esta maquina. Mono entrega
# los argumentos sin comillas quitando las barras invertidas ("carpeta\fichero" llega como
# "carpetafichero"); si el fichero no existe se separa detras de la carpeta existente mas larga.
ruta_local() {
    local r="${1//\\//}" i
    if [ ! -e "$r" ]; then
        for ((i = ${#r} - 1; i > 0; i--)); do
            if [ "${r:i-1:1}" != / ] && [ -d "${r:0:i}" ] && [ -e "${r:0:i}/${r:i}" ]; then
                r="${r:0:i}/${r:i}"
                break
            fi
        done
    fi
    printf '%s' "$r"
}
