-- Tables of the inventory and the catalogues it reads, with a few seed rows.
create table archivo (idarchivo serial primary key, descripcion varchar(100) not null);
create table fondodocumental (idfondodoc serial primary key, descripcion varchar(100) not null);
create table seccion (idseccion serial primary key, descripcion varchar(100) not null);
create table subseccion (idsubseccion serial primary key, idseccion int not null references seccion, descripcion varchar(100) not null);
create table serie (idserie serial primary key, descripcion varchar(100) not null);
create table subserie (idsubserie serial primary key, idserie int not null references serie, descripcion varchar(100) not null);
create table usuario (idusuario serial primary key, nombre varchar(50) not null unique);

create table inventariocabecera (
    idunidad serial primary key, numerouc varchar(50) not null, idarchivo int not null, ubicacion varchar(200),
    precintoactual varchar(50), idfondodoc int not null, idseccion int not null, idsubseccion int not null,
    numeropaquetes int not null, fechacrea timestamp, idusuariocrea int, fechamodifica timestamp,
    idusuariomodifica int, estado boolean not null);

create table inventariodetalle (
    idcontenido serial primary key, idunidad int not null references inventariocabecera, idserie int not null,
    idsubserie int not null, descripcion varchar(500), valor varchar(20), nroregistro int, nrofolios int,
    fechaextrema_inicio int, fechaextrema_fin int, periodoretencion int, nivelarchivo int,
    observaciones varchar(500), piezadoc varchar(200), estado int);

create table inventariocarga (
    idcarga serial primary key, idarchivo int, numerouc varchar(50), ubicacion varchar(200), precintoactual varchar(50),
    idfondodoc int, idseccion int, idsubseccion int, numeropaquetes int, idserie int, idsubserie int, piezadoc varchar(200),
    descripcion varchar(500), nroregistro int, valor varchar(20), nrofolios int, fechaextrema_inicio int, fechaextrema_fin int,
    periodoretencion int, nivelarchivo int, observaciones varchar(500), estado int, idusuario int, fechacarga timestamp);

insert into archivo (descripcion) values ('Archivo Central'), ('Archivo de Gestion');
insert into fondodocumental (descripcion) values ('Fondo Institucional'), ('Fondo Historico');
insert into seccion (descripcion) values ('Gerencia General'), ('Administracion');
insert into subseccion (idseccion, descripcion) values (1, 'Secretaria General'), (2, 'Contabilidad'), (2, 'Tesoreria');
insert into serie (descripcion) values ('Correspondencia'), ('Comprobantes de Pago');
insert into subserie (idserie, descripcion) values (1, 'Cartas Recibidas'), (1, 'Cartas Enviadas'), (2, 'Facturas');
insert into usuario (nombre) values ('admin');
