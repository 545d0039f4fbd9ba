using System;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Entidades;

namespace Digitalización
{
    /// <summary>
    /// Ventana principal: un menu por paso de la cadena. Cada paso pide proyecto y lote y abre su
    /// formulario como hijo maximizado. El estado compartido entre formularios vive aqui.
    /// </summary>
    public class frmContenedorMDI : Form
    {
        public enum Accion
        {
            INICIAL,
            insertarLote
        }

        public static ClsProyecto oProyecto;
        public static ClsLote oLote;
        public static ClsUsuario oUsuario;
        public static object oDocumento;
        public static Accion oFuncionAplicacion;
        public static int numeroHojaMaxima;

        private MenuStrip menuPrincipal;

        public frmContenedorMDI()
        {
            // Identificacion sustituta: el usuario del sistema operativo.
            oUsuario = new ClsUsuario(Environment.UserName, Environment.UserName, Environment.UserName);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            menuPrincipal = new MenuStrip();
            menuPrincipal.Items.Add("Verificación", null, (s, e) => abrirPaso(() => new frmVerificacion()));
            menuPrincipal.Items.Add("Corrección", null, (s, e) => abrirPaso(() => new frmCorreccion()));
            menuPrincipal.Items.Add("Indización", null, (s, e) => abrirPaso(() => new frmIndizacionGeneral()));
            menuPrincipal.Items.Add("Corrección general", null, (s, e) => abrirPaso(() => new frmcorreccionGeneral()));
            menuPrincipal.Items.Add("Salir", null, (s, e) => Close());
            IsMdiContainer = true;
            MainMenuStrip = menuPrincipal;
            Controls.Add(menuPrincipal);
            ClientSize = new System.Drawing.Size(1024, 700);
            WindowState = FormWindowState.Maximized;
            Text = "Digitalización ";
        }

        /// <summary>Pide proyecto y lote; con ambos elegidos abre el paso como hijo maximizado.</summary>
        private void abrirPaso(Func<Form> crear)
        {
            using (var seleccion = new frmSeleccionProyecto())
            {
                if (seleccion.ShowDialog(this) != DialogResult.OK || oProyecto == null || oLote == null)
                    return;
            }
            Form paso = crear();
            paso.Text = oProyecto._CodigoProyecto + " :: " + oProyecto._nombreProyecto + " Usuario: " + oUsuario._nombre;
            paso.MdiParent = this;
            paso.WindowState = FormWindowState.Maximized;
            paso.Show();
        }
    }
}
