-- Base de datos de cada proyecto: lotes, sus paginas (documentos) y lo que se registra en cada paso.
CREATE TABLE lotes (
    idlote int NOT NULL PRIMARY KEY,
    nombreCompleto nvarchar(100) NOT NULL,
    estado nvarchar(30) NULL,
    DAT nvarchar(20) NULL,
    grises int NULL,
    fechaCierreVerificacion datetime NULL,
    usuarioCierreVerificacion nvarchar(50) NULL,
    fechaCierreCorreccionDigi datetime NULL,
    usuarioCierreCorreccionDigi nvarchar(50) NULL,
    fechaCierreIndizacion datetime NULL,
    usuarioCierreIndizacion nvarchar(50) NULL,
    fechaCierreCorreccionDRASARIX datetime NULL,
    usuarioCierreCorreccionDRASARIX nvarchar(50) NULL
)
GO
CREATE TABLE documentos (
    iddocumento int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    idlote int NOT NULL,
    pagina int NOT NULL,
    NomArchivoTIF nvarchar(100) NOT NULL,
    NumHistoria int NULL,
    eliminada int NOT NULL DEFAULT (0),
    girado int NOT NULL DEFAULT (0),
    VerificadoDigi int NOT NULL DEFAULT (0),
    fechaVerificadoDigi datetime NULL,
    usuarioVerificadoDigi nvarchar(50) NULL,
    Incidencia int NULL,
    CorregidoDigi int NULL,
    fechaCorregidoDigi datetime NULL,
    usuarioCorregidoDigi nvarchar(50) NULL,
    BarCodeDet int NULL,
    idDocumentoRelacionado int NULL,
    vinculada int NULL,
    NExpediente nvarchar(50) NULL,
    Instancia nvarchar(50) NULL,
    Texto nvarchar(255) NULL,
    indizado int NULL,
    tipodocumento int NULL,
    numicu int NULL,
    codserviciopaed nvarchar(20) NULL,
    nombre nvarchar(100) NULL,
    apellido1 nvarchar(100) NULL,
    apellido2 nvarchar(100) NULL,
    servicio nvarchar(100) NULL,
    fechadocumento datetime NULL,
    fechainicio datetime NULL,
    fechaTermino datetime NULL,
    corregidoDRASARIX int NULL,
    aleatorio int NULL
)
GO
CREATE TABLE tiposincidencias (
    idincidencia int NOT NULL PRIMARY KEY,
    descripcion nvarchar(100) NOT NULL,
    tipo nvarchar(20) NOT NULL,
    codigoAscii int NULL,
    letraaccesorapido nvarchar(10) NULL
)
GO
CREATE TABLE documentosincidencias (
    iddocumento int NOT NULL,
    idincidencia int NOT NULL,
    tipo nvarchar(20) NULL,
    fecha datetime NULL
)
GO
CREATE TABLE FIP (
    Hospital nvarchar(20) NULL,
    NumHistoria int NULL,
    Nombre nvarchar(100) NULL,
    Apellido1 nvarchar(100) NULL,
    Apellido2 nvarchar(100) NULL,
    SIP nvarchar(20) NULL
)
GO
CREATE TABLE servicios (
    idServicio int NOT NULL PRIMARY KEY,
    Servicio nvarchar(100) NULL,
    Area int NULL
)
GO
CREATE TABLE LOGCORRECCIONPAED (
    id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    idlote int NOT NULL,
    iddocumento int NOT NULL,
    campomodificado nvarchar(50) NOT NULL,
    valorinicial nvarchar(255) NULL,
    valorfinal nvarchar(255) NULL,
    usuario nvarchar(50) NULL,
    fecha datetime NOT NULL DEFAULT getdate()
)
GO
