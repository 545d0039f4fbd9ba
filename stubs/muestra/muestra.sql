-- Muestra para el arranque: un lote de ocho paginas (dos documentos con su caratula), los tipos
-- de incidencia DIGI con su tecla (codigoAscii = valor de Keys) y dos pacientes en FIP.
-- El proyecto (base general) lo escribe preparar.sh con las carpetas de esta maquina.
INSERT INTO lotes (idlote, nombreCompleto, estado, grises) VALUES (1, 'LOTE0001', 'Escaneado', 0)
GO
INSERT INTO documentos (idlote, pagina, NomArchivoTIF, NumHistoria, BarCodeDet) VALUES
 (1, 1, 'IMG00001.tif', 1001, 1), (1, 2, 'IMG00002.tif', 1001, NULL), (1, 3, 'IMG00003.tif', 1001, NULL), (1, 4, 'IMG00004.tif', 1001, NULL),
 (1, 5, 'IMG00005.tif', 1002, 1), (1, 6, 'IMG00006.tif', 1002, NULL), (1, 7, 'IMG00007.tif', 1002, NULL), (1, 8, 'IMG00008.tif', 1002, NULL)
GO
INSERT INTO tiposincidencias (idincidencia, descripcion, tipo, codigoAscii, letraaccesorapido) VALUES
 (0, 'Sin incidencia', 'DIGI', 96, '0'), (1, 'FIP incorrecto', 'DIGI', 97, '1'), (3, 'Fuera de sitio', 'DIGI', 99, '3'),
 (6, 'Documentos desordenados', 'DIGI', 102, '6'), (7, 'Mal digitalizado', 'DIGI', 103, '7'), (9, 'Solapados', 'DIGI', 105, '9'),
 (10, 'Carátula cambiada', 'DIGI', 78, 'N'), (11, 'Código de barras erróneo', 'DIGI', 85, 'U'), (12, 'Formato no válido', 'DIGI', 86, 'V'),
 (13, 'Sin carátula', 'DIGI', 88, 'X')
GO
INSERT INTO FIP (Hospital, NumHistoria, Nombre, Apellido1, Apellido2, SIP) VALUES
 ('H01', 1001, 'María', 'García', 'López', '12345678Z'), ('H01', 1002, 'José', 'Núñez', 'Pérez', 'X1234567L')
GO
INSERT INTO servicios (idServicio, Servicio, Area) VALUES (1, 'Medicina interna', 1), (2, 'Pediatría', 2)
GO
