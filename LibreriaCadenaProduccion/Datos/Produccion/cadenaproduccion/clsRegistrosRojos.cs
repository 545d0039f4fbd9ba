using System;
using System.Collections.Generic;
using System.Data;

namespace LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion
{
    /// <summary>
    /// Paginas con una incidencia pendiente (filas con columna ID) y la posicion actual en la lista.
    /// </summary>
    public class clsRegistrosRojos
    {
        private List<DataRow> registros = new List<DataRow>();
        private int indice;

        /// <summary>
        /// Sustituye la lista. La posicion sigue en la misma pagina si continua en la lista; si no,
        /// se queda en el mismo lugar dentro de los limites de la nueva lista.
        /// </summary>
        public void reincio(ref List<DataRow> lista)
        {
            string actual = RowCount() > 0 ? indice_campo("ID") : null;
            registros = lista ?? new List<DataRow>();
            int encontrado = registros.FindIndex(r => r["ID"].ToString() == actual);
            indice = encontrado >= 0 ? encontrado : Math.Max(0, Math.Min(indice, registros.Count - 1));
        }

        public int RowCount()
        {
            return registros.Count;
        }

        public void indice_situa(int posicion)
        {
            indice = posicion;
        }

        /// <summary>
        /// -1 se queda, 0 anterior, 1 siguiente, 2 y 3 veinte atras o adelante, 4 primero, 5 ultimo,
        /// sin salir de la lista. Devuelve false si la lista esta vacia.
        /// </summary>
        public bool indice_mover(int direccion)
        {
            if (registros.Count == 0)
                return false;
            switch (direccion)
            {
                case 0: indice -= 1; break;
                case 1: indice += 1; break;
                case 2: indice -= 20; break;
                case 3: indice += 20; break;
                case 4: indice = 0; break;
                case 5: indice = registros.Count - 1; break;
            }
            indice = Math.Max(0, Math.Min(indice, registros.Count - 1));
            return true;
        }

        public string indice_campo(string campo)
        {
            return registros[indice][campo].ToString();
        }

        public List<DataRow> registro_buscaID(string id)
        {
            return registros.FindAll(r => r["ID"].ToString() == id);
        }

        public int indice_busca(ref DataRow registro)
        {
            return registros.IndexOf(registro);
        }
    }
}
