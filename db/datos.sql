-- A few rows of sample data: two catalogue categories, and categories 6 to 13 for building a PC.
set search_path = dbo, public;

insert into categoriaProducto values
    (1, 'Periféricos', 0), (2, 'Monitores', 0),
    (6, 'Procesador', 1), (7, 'Tarjeta madre', 1), (8, 'Memoria RAM', 1), (9, 'Almacenamiento', 1),
    (10, 'Tarjeta gráfica', 1), (11, 'Fuente de poder', 1), (12, 'Gabinete', 1), (13, 'Enfriamiento', 1);

insert into proveedor values (1, 'Distribuidora Central');

insert into producto values
    (1, 'Teclado mecánico', 1, 1), (2, 'Mouse óptico', 1, 1), (3, 'Monitor 24 pulgadas', 2, 1),
    (4, 'Ryzen 5 5600', 6, 1), (5, 'Core i5 12400', 6, 1), (6, 'Placa B550', 7, 1),
    (7, 'RAM 16 GB DDR4', 8, 1), (8, 'SSD 1 TB', 9, 1), (9, 'RTX 3060', 10, 1),
    (10, 'Fuente 650 W', 11, 1), (11, 'Gabinete ATX', 12, 1), (12, 'Disipador de torre', 13, 1);

insert into inventario values
    (1, 1, 45.00, 20, 10, 13), (2, 2, 15.50, 20, 25, 13), (3, 3, 180.00, 15, 5, 13),
    (4, 4, 150.00, 15, 8, 13), (5, 5, 180.00, 15, 6, 13), (6, 6, 120.00, 15, 4, 13),
    (7, 7, 55.00, 15, 12, 13), (8, 8, 70.00, 15, 9, 13), (9, 9, 330.00, 10, 3, 13),
    (10, 10, 75.00, 15, 7, 13), (11, 11, 60.00, 15, 5, 13), (12, 12, 35.00, 15, 6, 13);
