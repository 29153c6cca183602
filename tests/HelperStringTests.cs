using System;
using ClassToolsLibrary.Tools;
using SolleRix.Services;
using Xunit;

namespace Tests
{
    public class HelperStringTests
    {
        // Made with the openssl line of ../shared/DESIGN.md.
        public const string ConexionCifrada = "KeP73lrUxLmOmd5RHbWi/MBExhzWYUww0r36LOQSC2Gds9vfLWg9AJVmZx1P0Lht2Pf4DeaJJwXCL+RRz08oJA==";

        [Fact]
        public void MainDesencriptar_DecryptsAConnectionStringEncryptedWithTheKey()
        {
            Assert.Equal("Server=127.0.0.1,14333;User Id=sa;Password=x;Connect Timeout=5", HelperString.MainDesencriptar(ConexionCifrada));
            // Text that is not base64 fails with FormatException instead of giving a string.
            Assert.Throws<FormatException>(() => HelperString.MainDesencriptar("no es base64!"));
        }

        [Fact]
        public void ObtenerCadena_ReadsTheStoredConnectionString()
        {
            // The file holds the encrypted form, which is what the data classes receive.
            Assert.Equal(ConexionCifrada, daTokenService.obtenerCadena(JsonToOrigenTests.Raiz("example/conexion.txt")));
        }
    }
}
