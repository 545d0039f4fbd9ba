#!/bin/bash
# Sustituto del sistema de informacion del hospital (HIS, en Oracle): un fichero SQLite con las
# tablas y columnas que consultan clsDatosSipOracle, al que el programa llega por el driver ODBC de
# SQLite (cadena "Driver=SQLite3;Database=<fichero>"). Las fechas van como texto aaaa-mm-dd, que se
# ordena bien y pasa tal cual por Conversions.ToString.
# Uso: crear.sh <fichero.db> (se rehace entero).
# Pacientes (SIP, historia): 1000001 -> 1001, disponible, con carpeta, coleccion 46, con varias
# consultas externas (la ultima de 2020); 1000002 -> 1002, no disponible; 1000003 -> 1003, coleccion
# 12 (no exportable); 1000004 -> 1004, inactiva (activa_sn = 0). La historia 9999 no existe.
set -e
rm -f "$1"
sqlite3 "$1" <<'SQL'
CREATE TABLE clientes (codigo_cliente INTEGER PRIMARY KEY, codigo2 VARCHAR(20), nombre VARCHAR(50), apellido1 VARCHAR(50), apellido2 VARCHAR(50));
CREATE TABLE hc (nhc INTEGER PRIMARY KEY, codigo_cliente INTEGER, activa_sn INTEGER, codigo_archivo_pk INTEGER, cod_estadoss INTEGER, codigo_tipo_hc INTEGER);
CREATE TABLE tipo_episodio (tipo_episodio_pk INTEGER PRIMARY KEY, tipo_episodio_desc VARCHAR(50));
CREATE TABLE servicios (codigo_servicio INTEGER PRIMARY KEY, servicio VARCHAR(50), codigo_area INTEGER);
CREATE TABLE cex (cex_pk INTEGER PRIMARY KEY, codigo_servicio1 INTEGER);
CREATE TABLE ingresos (cod_ingreso_pk INTEGER PRIMARY KEY, codigo_cliente INTEGER, codigo_servicio INTEGER);
CREATE TABLE episodios (epis_pk INTEGER PRIMARY KEY, codigo_cliente INTEGER, tipo_episodio_pk INTEGER, referencia_id INTEGER,
    epis_apertura_fech TEXT, epis_apertura_hora TEXT, epis_cierre_fecha TEXT, epis_cierre_hora TEXT);

INSERT INTO clientes VALUES (1, '1000001', 'MARIA', 'GARCIA', 'LOPEZ'), (2, '1000002', 'JOSE', 'MARTINEZ', 'RUIZ'),
    (3, '1000003', 'ANA', 'SANCHEZ', NULL), (4, '1000004', 'PEDRO', 'GOMEZ', 'PEREZ');
-- estado 1 = disponible, tipo 2 = con carpeta, colecciones 46 a 50 exportables
INSERT INTO hc VALUES (1001, 1, 1, 46, 1, 2), (1002, 2, 1, 47, 2, 2), (1003, 3, 1, 12, 1, 2), (1004, 4, 0, 50, 1, 2);
INSERT INTO tipo_episodio VALUES (1, 'URGENCIAS'), (2, 'CONSULTAS EXTERNAS'), (3, 'HOSPITALIZACION');
INSERT INTO servicios VALUES (10, 'CARDIOLOGIA', 1), (20, 'TRAUMATOLOGIA', 1), (30, 'MEDICINA INTERNA', 2);
INSERT INTO cex VALUES (501, 10), (502, 20), (503, 10), (504, 20), (505, 30);
INSERT INTO ingresos VALUES (601, 1, 30), (602, 1, 20), (603, 2, 30), (604, 4, 20);
INSERT INTO episodios VALUES
    (101, 1, 2, 501, '2018-05-20', '09:15', '2018-05-20', '09:40'),
    (102, 1, 2, 502, '2019-11-04', '12:00', '2019-11-04', '12:30'),
    (103, 1, 2, 503, '2020-03-15', '10:30', '2020-03-15', '11:00'),
    (104, 1, 1, NULL, '2021-01-10', '22:05', '2021-01-11', '03:20'),
    (105, 1, 1, NULL, '2019-07-02', '17:45', '2019-07-02', '20:10'),
    (106, 1, 3, 601, '2019-02-01', '08:00', '2019-02-08', '13:00'),
    (107, 1, 3, 602, '2021-09-12', '16:20', '2021-09-20', '11:00'),
    (201, 2, 2, 504, '2022-04-05', '09:00', '2022-04-05', '09:20'),
    (202, 2, 3, 603, '2022-05-01', '10:00', NULL, NULL),
    (301, 3, 1, NULL, '2023-02-14', '03:30', '2023-02-14', '06:00'),
    (401, 4, 2, 505, '2021-10-10', '11:00', '2021-10-10', '11:15'),
    (402, 4, 1, NULL, '2021-10-01', '01:00', '2021-10-01', '04:00'),
    (403, 4, 3, 604, '2021-10-02', '12:00', '2021-10-06', '12:00');
SQL
