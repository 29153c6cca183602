using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using ClassToolsLibrary;
using SolleRix.Services;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/sqlserver.py) on 127.0.0.1:14333 with the schema and the seed.
    /// </summary>
    public class ServidorSql : IDisposable
    {
        readonly Process servidor;

        public ServidorSql()
        {
            // The working directory is the solution folder given by Raiz(""), so the relative
            // script and SQL paths resolve from there.
            servidor = Process.Start(new ProcessStartInfo("python3", "stubs/sqlserver.py --port 14333 sql/ade2100.sql stubs/seed.sql")
            {
                WorkingDirectory = JsonToOrigenTests.Raiz(""),
                UseShellExecute = false,
            });
            // Polls up to 100 times with 100 ms pauses, about ten seconds in all. If the port
            // never opens, the constructor still returns and the tests fail on their own.
            for (int intento = 0; intento < 100; intento++)
            {
                try
                {
                    new TcpClient("127.0.0.1", 14333).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            servidor.Kill();
        }
    }

    public class BaseDeDatosTests : IClassFixture<ServidorSql>
    {
        const string Conexion = HelperStringTests.ConexionCifrada;
        // The same connection string to port 14339, where nothing listens.
        const string SinServidor = "KeP73lrUxLmOmd5RHbWi/Lazxjgxb7wJ0r36LOQSC2Gds9vfLWg9AJVmZx1P0Lht2Pf4DeaJJwXCL+RRz08oJA==";

        [Fact]
        public void DAEmisor_GivesTheTrimmedProfileOrNullForAWrongPassword()
        {
            var emisor = new daEmisor().DAEmisor("20100000001", "admin", "clave123", Conexion);
            Assert.Equal("20100000001", emisor.Ruc);
            Assert.Equal("admin", emisor.Usuario);
            Assert.Equal("admin@empresa.pe", emisor.Correo);
            Assert.Equal("ADMIN", emisor.Perfil);
            Assert.Equal("EMPRESA MODELO E.I.R.L.", emisor.Nombres);
            // The same user with another password gives null, not an exception.
            Assert.Null(new daEmisor().DAEmisor("20100000001", "admin", "otra", Conexion));
        }

        [Fact]
        public void DaRegisterToken_GivesTrue()
        {
            Assert.True(new daEmisor().daRegisterToken("20100000001", Guid.NewGuid().ToString(), Conexion));
        }

        [Fact]
        public void DaActualizarCabeceraPdfCdr_GivesTrue()
        {
            Assert.True(new DADocumento(Conexion).daActualizarCabeceraPdfCdr("20100000001-01-F001-00000123", "1", "1", "1", 1));
        }

        [Fact]
        public void WithoutAServer_LoginGivesNullAndTheOthersFalse()
        {
            // Each call must absorb the connection failure: the login gives null and the two
            // updates give false.
            Assert.Null(new daEmisor().DAEmisor("20100000001", "admin", "clave123", SinServidor));
            Assert.False(new daEmisor().daRegisterToken("20100000001", "token", SinServidor));
            Assert.False(new DADocumento(SinServidor).daActualizarCabeceraPdfCdr("20100000001-01-F001-00000123", "1", "1", "1", 1));
        }
    }
}
