CREATE SCHEMA ade2100
GO
CREATE TABLE UsuarioEmisor (Ruc NVARCHAR(11), Usuario NVARCHAR(50), Clave NVARCHAR(50), Correo NVARCHAR(100), Perfil NVARCHAR(50), Nombres NVARCHAR(200))
GO
CREATE TABLE TokenEmisor (Ruc NVARCHAR(11), Token NVARCHAR(200), Fecha NVARCHAR(10))
GO
CREATE TABLE Documento (IdDoc NVARCHAR(50), Pdf NVARCHAR(200), Cdr NVARCHAR(200), EnvCorreo NVARCHAR(10))
GO
CREATE PROCEDURE ade2100.LoginToken @Ruc NVARCHAR(11), @Usuario NVARCHAR(50), @Clave NVARCHAR(50)
AS
SELECT Ruc, Usuario, Correo, Perfil, Nombres FROM UsuarioEmisor WHERE Ruc = @Ruc AND Usuario = @Usuario AND Clave = @Clave
GO
CREATE PROCEDURE [dbo].[ade2100.RegisterToken] @Ruc NVARCHAR(11), @Token NVARCHAR(200), @Fecha NVARCHAR(10)
AS
INSERT INTO TokenEmisor (Ruc, Token, Fecha) VALUES (@Ruc, @Token, @Fecha)
GO
CREATE PROCEDURE ade2100_updatecabeceraPdfCdr @IdDoc NVARCHAR(50), @Pdf NVARCHAR(200), @Cdr NVARCHAR(200), @EnvCorreo NVARCHAR(10), @opc INT
AS
UPDATE Documento SET Pdf = @Pdf, Cdr = @Cdr, EnvCorreo = @EnvCorreo WHERE IdDoc = @IdDoc
GO
