-- Base de datos general: los proyectos y sus carpetas de imagenes e importacion.
CREATE TABLE proyectos (
    CodigoProyecto nvarchar(20) NOT NULL PRIMARY KEY,
    NombreProyecto nvarchar(100) NOT NULL,
    NombreBaseDatos nvarchar(50) NOT NULL,
    RutaImagenes nvarchar(255) NOT NULL,
    RutaImportacion nvarchar(255) NULL
)
GO
