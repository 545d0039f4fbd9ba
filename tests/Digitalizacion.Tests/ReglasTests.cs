/*
 * Checks rules that need no database. modGeneral validates DNI and NIE values and calculates their
 * letters. clsOperacionesCorreccionIndizacion gives the ISO 2859 sample size and tolerance, and
 * clsRegistrosRojos moves a cursor over a list of rows. Most tests are theories whose data rows
 * are the worked examples. The tolerance test changes the global PorcentajeTolerancia setting and
 * always restores it.
 */
using System.Collections.Generic;
using System.Data;
using Digitalización;
using Digitalización.operacionesCorreccionDRASARIX;
using LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
using Xunit;

namespace Digitalizacion.Tests
{
    /// <summary>Reglas que no necesitan base de datos.</summary>
    public class ReglasTests
    {
        /// <summary>
        /// validaDni returns empty for a valid value and the bare correct letter when only digits
        /// are given, otherwise a message. The letters agree with the mod-23 rule, for example
        /// 12345678 mod 23 = 14 gives Z. For an NIE, Z becomes 2, so 21234567 mod 23 = 1 gives R. A
        /// leading '-' counts as a bad first letter, and a dot inside a value of the right length
        /// is simply "not correct".
        /// </summary>
        [Theory]
        [InlineData("12345678Z", "")]
        [InlineData("12345678", "Z")]
        [InlineData("12345678A", "La letra A introducida no es correcta, la letra correcta del dni es: Z")]
        [InlineData("X1234567L", "")]
        [InlineData("Y1234567X", "")]
        [InlineData("Z1234567", "R")]
        [InlineData("A1234567L", "La primera letra no es X, Y o Z.")]
        [InlineData("1234567", "El dni no tiene la longitud correcta, debe contener 8 caractéres numéricos.")]
        [InlineData("12AB", "El dni no tiene la longitud correcta.")]
        [InlineData("-1234567", "La primera letra no es X, Y o Z.")]
        [InlineData("1234.567", "El dni no es correcto.")]
        public void validaDni_distingue_correcto_letra_que_falta_y_errores(string dni, string esperado)
        {
            Assert.Equal(esperado, modGeneral.validaDni(dni));
        }

        /// <summary>
        /// CalculaLetraNIF returns an empty string when the number is not all digits. 00000023
        /// leaves remainder 0, which gives T.
        /// </summary>
        [Theory]
        [InlineData("12345678", "Z")]
        [InlineData("00000023", "T")]
        [InlineData("1234ABCD", "")]
        public void CalculaLetraNIF_devuelve_la_letra_o_vacio(string numero, string letra)
        {
            Assert.Equal(letra, modGeneral.CalculaLetraNIF(numero));
        }

        /// <summary>
        /// Sample sizes step with the lot size, and each upper bound is inclusive: 8 gives 2 and 9
        /// gives 3, up to 1200 giving 80 and 1201 giving 125. A lot of 0 documents still gets a
        /// sample of 1.
        /// </summary>
        [Theory]
        [InlineData(0, 1)] [InlineData(1, 2)] [InlineData(8, 2)] [InlineData(9, 3)] [InlineData(15, 3)] [InlineData(16, 5)]
        [InlineData(25, 5)] [InlineData(26, 8)] [InlineData(50, 8)] [InlineData(51, 13)] [InlineData(90, 13)] [InlineData(91, 20)]
        [InlineData(150, 20)] [InlineData(151, 32)] [InlineData(280, 32)] [InlineData(281, 50)] [InlineData(500, 50)]
        [InlineData(501, 80)] [InlineData(1200, 80)] [InlineData(1201, 125)]
        public void muestra_ISO2859_por_tamaño_de_lote(int documentos, int muestra)
        {
            Assert.Equal(muestra, (int)clsOperacionesCorreccionIndizacion.obtenerDocumentos(documentos));
        }

        /// <summary>
        /// The tolerance depends on both the quality level and the lot size. For example, level 400
        /// gives 0 for 25 documents and 1 for 26, and 10 for 1201. Level 300, which is not among
        /// the other levels, gives 0 even for 1201.
        /// </summary>
        [Theory]
        [InlineData(400, 25, 0)] [InlineData(400, 26, 1)] [InlineData(250, 50, 0)] [InlineData(250, 51, 1)] [InlineData(100, 90, 0)]
        [InlineData(400, 150, 2)] [InlineData(250, 91, 1)] [InlineData(100, 151, 1)] [InlineData(65, 280, 0)] [InlineData(65, 281, 1)]
        [InlineData(400, 500, 5)] [InlineData(250, 501, 5)] [InlineData(100, 1200, 2)] [InlineData(65, 1201, 2)] [InlineData(400, 1201, 10)]
        [InlineData(300, 1201, 0)]
        public void tolerancia_ISO2859_por_nivel_de_calidad(int nivel, int documentos, int tolerancia)
        {
            // PorcentajeTolerancia is global, so it is saved before the call and restored in
            // finally.
            int anterior = Digitalización.My.MySettings.Default.PorcentajeTolerancia;
            Digitalización.My.MySettings.Default.PorcentajeTolerancia = nivel;
            try
            {
                Assert.Equal(tolerancia, (int)clsOperacionesCorreccionIndizacion.obtenerTolerancia(documentos));
            }
            finally
            {
                Digitalización.My.MySettings.Default.PorcentajeTolerancia = anterior;
            }
        }

        /// <summary>
        /// Builds a clsRegistrosRojos over a one-column table holding IDs "1" up to cantidad.
        /// reincio takes the list by ref.
        /// </summary>
        private static clsRegistrosRojos Registros(int cantidad)
        {
            var tabla = new DataTable();
            tabla.Columns.Add("ID");
            for (int i = 1; i <= cantidad; i++)
                tabla.Rows.Add(i.ToString());
            var lista = new List<DataRow>(tabla.Select());
            var registros = new clsRegistrosRojos();
            registros.reincio(ref lista);
            return registros;
        }

        /// <summary>
        /// Traced on 30 rows: move 0 goes to the first row and 3 jumps 20 ahead (1 to 21), stopping
        /// at the last row (30). At the end, 1 stays on 30. Move 2 goes back 20 (30 to 10), then
        /// stops at the first row. Move 5 goes to the last row, and 4 goes to the first.
        /// </summary>
        [Fact]
        public void registros_rojos_no_salen_de_la_lista_por_ninguno_de_sus_extremos()
        {
            var registros = Registros(30);
            Assert.True(registros.indice_mover(0));
            Assert.Equal("1", registros.indice_campo("ID"));
            registros.indice_mover(3);
            Assert.Equal("21", registros.indice_campo("ID"));
            registros.indice_mover(3);
            Assert.Equal("30", registros.indice_campo("ID"));
            registros.indice_mover(1);
            Assert.Equal("30", registros.indice_campo("ID"));
            registros.indice_mover(2);
            Assert.Equal("10", registros.indice_campo("ID"));
            registros.indice_mover(2);
            Assert.Equal("1", registros.indice_campo("ID"));
            registros.indice_mover(5);
            Assert.Equal("30", registros.indice_campo("ID"));
            registros.indice_mover(4);
            Assert.Equal("1", registros.indice_campo("ID"));
        }

        [Fact]
        public void registros_rojos_vacios_no_se_mueven()
        {
            // With no rows, every move returns false.
            var registros = Registros(0);
            Assert.Equal(0, registros.RowCount());
            Assert.False(registros.indice_mover(1));
            Assert.False(registros.indice_mover(-1));
        }

        [Fact]
        public void registros_rojos_siguen_en_la_misma_pagina_al_recargar_la_lista()
        {
            // Two moves of 1 leave the cursor on ID 3 at index 2. After reloading with IDs 2, 3
            // and 5, the cursor follows ID 3 to index 1 instead of staying at index 2, where ID 5
            // now is. indice_busca finds the row for ID 5 at index 2, and registro_buscaID returns
            // exactly that one row.
            var registros = Registros(5);
            registros.indice_mover(1);
            registros.indice_mover(1);
            var tabla = new DataTable();
            tabla.Columns.Add("ID");
            foreach (var id in new[] { "2", "3", "5" })
                tabla.Rows.Add(id);
            var lista = new List<DataRow>(tabla.Select());
            registros.reincio(ref lista);
            Assert.Equal("3", registros.indice_campo("ID"));
            DataRow quinto = lista[2];
            Assert.Equal(2, registros.indice_busca(ref quinto));
            Assert.Single(registros.registro_buscaID("5"));
        }
    }
}
