/*
 * Reads the application-scoped settings from the configuration file through
 * ApplicationSettingsBase, with the attribute defaults used for any setting the file does not
 * contain. One synchronized instance is shared by the whole program, and the forms reach it
 * through MySettingsProperty.Settings, for example to get the general database connection string.
 * The setters change only the values held in memory, because Save does not write
 * application-scoped settings back to the file.
 */
using System.Configuration;
using Microsoft.VisualBasic.CompilerServices;

namespace Digitalización.My
{
    /// <summary>Configuracion de la aplicacion (app.config, seccion applicationSettings).</summary>
    internal sealed class MySettings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes access to the instance serialized across threads; the cast is needed
        /// because it returns SettingsBase.
        /// </summary>
        private static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Base de datos general; cada proyecto usa la misma con su propio catalogo.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("Data Source=127.0.0.1,14330;Initial Catalog=General;User ID=digitalizacion;Password=digitalizacion")]
        public string cadenaConexion
        {
            get { return (string)this["cadenaConexion"]; }
            set { this["cadenaConexion"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("./descargas")]
        public string RutaDescargaImagenes
        {
            get { return (string)this["RutaDescargaImagenes"]; }
            set { this["RutaDescargaImagenes"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("./herramientas/retoque")]
        public string RutaEjecutableRetoque
        {
            get { return (string)this["RutaEjecutableRetoque"]; }
            set { this["RutaEjecutableRetoque"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("./herramientas/escaner")]
        public string rutaAplicacionEscaner
        {
            get { return (string)this["rutaAplicacionEscaner"]; }
            set { this["rutaAplicacionEscaner"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool separadorCaratula
        {
            get { return (bool)this["separadorCaratula"]; }
            set { this["separadorCaratula"] = value; }
        }

        /// <summary>Nivel de calidad de la norma ISO 2859: 400, 250, 100 o 65.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("250")]
        public int PorcentajeTolerancia
        {
            // The value is not checked against the four levels named above, so any integer in the
            // configuration file is returned as it is.
            get { return (int)this["PorcentajeTolerancia"]; }
            set { this["PorcentajeTolerancia"] = value; }
        }
    }

    [StandardModule]
    internal sealed class MySettingsProperty
    {
        /// <summary>
        /// Every read returns the same shared Default instance, so a value set through it is seen
        /// by all later readers.
        /// </summary>
        internal static MySettings Settings
        {
            get { return MySettings.Default; }
        }
    }
}
