-- Sample rows for the SQL Server stand-in: one issuer user (values with trailing spaces) and the example's factura.
INSERT INTO UsuarioEmisor (Ruc, Usuario, Clave, Correo, Perfil, Nombres) VALUES ('20100000001', 'admin', 'clave123', 'admin@empresa.pe   ', 'ADMIN   ', 'EMPRESA MODELO E.I.R.L.   ')
GO
INSERT INTO Documento (IdDoc) VALUES ('20100000001-01-F001-00000123')
GO
