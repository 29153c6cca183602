/*
 * Checks MontoLiteral.Convertir on amounts that reach each branch. The cases cover CIEN, a zero
 * integer part, the SOLES fallback for an unknown currency and MIL alone. They also cover the UN
 * form before MIL and MILLON, plural millions, and a single decimal digit read as 10 cents. Each
 * case is checked in upper case and in lower case.
 */
using System;
using SolleRix.Services;
using Xunit;

namespace Tests
{
    public class MontoLiteralTests
    {
        [Theory]
        [InlineData("118.00", "PEN", "CIENTO DIECIOCHO CON 00/100 SOLES")]
        [InlineData("100", "PEN", "CIEN CON 00/100 SOLES")]
        [InlineData("0.99", "XXX", "CERO CON 99/100 SOLES")]
        [InlineData("1001.50", "USD", "MIL UNO CON 50/100 DOLARES AMERICANOS")]
        [InlineData("21000", "PEN", "VEINTIUN MIL CON 00/100 SOLES")]
        [InlineData("1000000", "PEN", "UN MILLON CON 00/100 SOLES")]
        [InlineData("2500000.05", "EUR", "DOS MILLONES QUINIENTOS MIL CON 05/100 EUROS")]
        [InlineData("345671.1", "PEN", "TRESCIENTOS CUARENTA Y CINCO MIL SEISCIENTOS SETENTA Y UNO CON 10/100 SOLES")]
        public void Convertir_WritesTheAmountInWords(string numero, string moneda, string esperado)
        {
            Assert.Equal(esperado, new MontoLiteral().Convertir(numero, true, moneda));
            // With mayusculas false, the result is the upper-case text lowered.
            Assert.Equal(esperado.ToLower(), new MontoLiteral().Convertir(numero, false, moneda));
        }

        [Fact]
        public void Convertir_ThrowsOnTextThatIsNoNumber()
        {
            Assert.Throws<FormatException>(() => new MontoLiteral().Convertir("abc", true, "PEN"));
        }
    }
}
