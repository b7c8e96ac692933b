-- Stand-in for SQL Server's own behaviour that the given SQL relies on, on PostgreSQL (run as its superuser).
create extension if not exists pgcrypto;

create function encryptbypassphrase(passphrase text, texto text) returns bytea
    as 'select pgp_sym_encrypt(texto, passphrase)' language sql;
create function decryptbypassphrase(passphrase text, cifrado bytea) returns bytea
    as 'select pgp_sym_decrypt_bytea(cifrado, passphrase)' language sql;
create function getdate() returns timestamp as 'select localtimestamp' language sql;

-- '+' joins strings.
create operator + (leftarg = text, rightarg = text, function = textcat);

-- Implicit conversions: a tinyint parameter into a bit column, an nvarchar parameter into an int column.
create function smallint_a_bit(smallint) returns boolean as 'select $1 <> 0' language sql immutable;
create cast (smallint as boolean) with function smallint_a_bit(smallint) as assignment;
create cast (text as integer) with inout as assignment;

-- SQL Server's default schema.
create schema dbo;
