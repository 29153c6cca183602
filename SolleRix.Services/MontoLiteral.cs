/*
 * Turns a numeric string into an amount in Spanish words, followed by the cents as a fraction of
 * 100 and a currency name. Convertir parses and rounds the amount, splits off the cents and hands
 * the integer part to Letras. Letras recurses through millions, thousands, hundreds and the values
 * below 100. Resto adds each nonzero remainder with a leading space, and Apocope shortens a
 * trailing UNO before MIL or MILLON(ES).
 */
using System;
using System.Globalization;

namespace SolleRix.Services
{
    /// <summary>
    /// Writes an amount in Spanish words, as "<integer part> CON <cents>/100 <currency>".
    /// </summary>
    public class MontoLiteral
    {
        /// <summary>
        /// Covers 0 through 29 because each of these is a single word; Letras indexes it directly
        /// for values below 30 and for the unit after Y.
        /// </summary>
        private static readonly string[] Unidades = { "CERO", "UNO", "DOS", "TRES", "CUATRO", "CINCO", "SEIS", "SIETE", "OCHO", "NUEVE",
            "DIEZ", "ONCE", "DOCE", "TRECE", "CATORCE", "QUINCE", "DIECISEIS", "DIECISIETE", "DIECIOCHO", "DIECINUEVE",
            "VEINTE", "VEINTIUNO", "VEINTIDOS", "VEINTITRES", "VEINTICUATRO", "VEINTICINCO", "VEINTISEIS", "VEINTISIETE", "VEINTIOCHO", "VEINTINUEVE" };
        /// <summary>
        /// Entries 0 to 2 stay empty because values below 30 never reach the tens path.
        /// </summary>
        private static readonly string[] Decenas = { "", "", "", "TREINTA", "CUARENTA", "CINCUENTA", "SESENTA", "SETENTA", "OCHENTA", "NOVENTA" };
        /// <summary>
        /// Index 1 is CIENTO; Letras returns exactly 100 as CIEN before this table is used.
        /// </summary>
        private static readonly string[] Centenas = { "", "CIENTO", "DOSCIENTOS", "TRESCIENTOS", "CUATROCIENTOS", "QUINIENTOS", "SEISCIENTOS", "SETECIENTOS", "OCHOCIENTOS", "NOVECIENTOS" };

        /// <summary>
        /// Text that is no number throws, as Convert does.
        /// </summary>
        public string Convertir(string numero, bool mayusculas, string moneda)
        {
            // The invariant culture makes '.' the decimal separator. Math.Round on a decimal
            // rounds a midpoint to the even digit, so 0.125 gives 0.12.
            decimal monto = Math.Round(Convert.ToDecimal(numero, CultureInfo.InvariantCulture), 2);
            decimal entero = Math.Truncate(monto);
            // With 345671.1 the integer part is 345671 and the cents are 0.1 × 100 = 10. The "00"
            // format pads a single digit, so 5 cents is written 05.
            int centavos = (int)((monto - entero) * 100);
            // Any code other than USD or EUR, such as XXX, falls back to SOLES.
            string TMonedaDes = moneda == "USD" ? "DOLARES AMERICANOS" : moneda == "EUR" ? "EUROS" : "SOLES";
            string texto = Letras(entero) + " CON " + centavos.ToString("00") + "/100 " + TMonedaDes;
            return mayusculas ? texto : texto.ToLower();
        }

        private static string Letras(decimal n)
        {
            if (n >= 1000000)
            {
                decimal millones = Math.Truncate(n / 1000000);
                // For 2500000, millones is 2, which gives DOS MILLONES, and Resto(500000) adds
                // QUINIENTOS MIL.
                return Apocope(Letras(millones)) + (millones == 1 ? " MILLON" : " MILLONES") + Resto(n % 1000000);
            }
            if (n >= 1000)
            {
                decimal miles = Math.Truncate(n / 1000);
                // Exactly one thousand is MIL with no UN before it; 21000 gives VEINTIUNO, which
                // is shortened to VEINTIUN MIL.
                return (miles == 1 ? "MIL" : Apocope(Letras(miles)) + " MIL") + Resto(n % 1000);
            }
            // Here n is below 1000, so the cast cannot overflow.
            int m = (int)n;
            // Only exactly 100 is CIEN; 101 to 199 use CIENTO from the table.
            if (m == 100)
            {
                return "CIEN";
            }
            if (m > 100)
            {
                return Centenas[m / 100] + Resto(m % 100);
            }
            if (m < 30)
            {
                return Unidades[m];
            }
            // For 30 to 99, 45 gives CUARENTA Y CINCO, while 40 stops at CUARENTA.
            return Decenas[m / 10] + (m % 10 == 0 ? "" : " Y " + Unidades[m % 10]);
        }

        private static string Resto(decimal n)
        {
            // A zero remainder adds nothing, so 1000 reads MIL and not MIL CERO.
            return n == 0 ? "" : " " + Letras(n);
        }

        // Before MIL and MILLON(ES), "UNO" is written "UN": VEINTIUN MIL, CIENTO UN MILLONES.
        private static string Apocope(string texto)
        {
            return texto.EndsWith("UNO") ? texto.Substring(0, texto.Length - 1) : texto;
        }
    }
}
