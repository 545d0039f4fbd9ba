# Comun a los sustitutos de programas externos de esta carpeta.
# ruta_local RUTA: la ruta de Windows que da el programa, en la forma de esta maquina. Mono entrega
# los argumentos sin comillas quitando las barras invertidas ("carpeta\fichero" llega como
# "carpetafichero"): si el fichero no existe, se buscan las carpetas existentes con que empieza.
ruta_local() {
    local r="${1//\\//}"
    if [[ $r == /* ]]; then
        buscar_ruta / "${r#/}" || printf '%s' "$r"
    else
        buscar_ruta "" "$r" || printf '%s' "$r"
    fi
}

# buscar_ruta BASE RESTO: escribe la ruta existente que forman BASE y RESTO separando RESTO en
# carpetas existentes (de la mas larga a la mas corta); falla si no hay ninguna.
buscar_ruta() {
    local base=$1 resto=$2 i
    [ -e "$base$resto" ] && { printf '%s' "$base$resto"; return 0; }
    for ((i = ${#resto} - 1; i > 0; i--)); do
        if [ "${resto:i-1:1}" != / ] && [ -d "$base${resto:0:i}" ] && buscar_ruta "$base${resto:0:i}/" "${resto:i}"; then
            return 0
        fi
    done
    return 1
}
