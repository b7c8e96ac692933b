-- The store's schema. Tables in dbo, found through the search path; cliente is read through a view in
-- idCliente order, as SQL Server's clustered primary key gives it.
set search_path = dbo, public;

create table cliente (
    idCliente int primary key,
    nombre varchar(50) not null,
    apellido varchar(50) not null,
    corporativo boolean not null,
    DUI int not null,
    nit int not null,
    correoElectronico varchar(100) not null,
    preguntaSeguridad1 varchar(100) not null,
    preguntaSeguridad2 varchar(100) not null,
    telefono varchar(20) not null,
    RespuestaSeguridad1 varchar(100) not null,
    RespuestaSeguridad2 varchar(100) not null,
    fechaRegistro timestamp not null,
    contra bytea not null
);
create view public.cliente as select * from cliente order by idCliente;

create table categoriaProducto (
    idCategoria int primary key,
    nombreCategoria varchar(50) not null,
    visualizacion_3D int not null
);

create table proveedor (
    idProveedor int primary key,
    nombreProveedor varchar(50) not null
);

create table producto (
    idProducto int primary key,
    nombreProducto varchar(100) not null,
    idCategoria int not null references categoriaProducto,
    idProveedor int not null references proveedor
);

create table inventario (
    idInventario int primary key,
    idProductos int not null references producto,
    PrecioCompra numeric(10, 2) not null,
    porcentajeGanacia numeric(5, 2) not null,
    cantidad int not null,
    impuestos numeric(5, 2) not null
);

-- The client's id when the e-mail and the password match, else 0.
create function verificar(correo varchar, clave varchar) returns int as $$
    select coalesce((select c.idCliente from dbo.cliente c
        where c.correoElectronico = correo
        and convert_from(decryptbypassphrase('<passphrase>', c.contra), 'UTF8') = clave limit 1), 0)
$$ language sql;
