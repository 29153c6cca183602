/*
 * Result of JsonToOrigen.ConvertJsonToXml: the generated text plus identifying fields. An empty
 * strCadenaOrigen means the conversion failed.
 */
namespace SolleRix.Services
{
    public class Response
    {
        public string strCadenaOrigen { get; set; } = string.Empty;
        public string strNumcpe { get; set; } = string.Empty;
        public string strRuc { get; set; } = string.Empty;
        public string strFechaEmision { get; set; } = string.Empty;
        public string strTipoDoc { get; set; } = string.Empty;
        /// <summary>
        /// Receives the ticket template name, for example "Fac_T_R".
        /// </summary>
        public string strFormato_pdf { get; set; } = string.Empty;
    }
}
