/*
 * Five string properties with no defaults, so each stays null until assigned.
 */
namespace SolleRix.Services
{
    public class ResponseCDR
    {
        public string Nombre { get; set; }
        public string EstadoCPE { get; set; }
        public string XmlCdr { get; set; }
        public string Xml { get; set; }
        public string Historial { get; set; }
    }
}
