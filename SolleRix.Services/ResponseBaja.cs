/*
 * Four string results, each initialized to empty so that none is null unless set so.
 */
namespace SolleRix.Services
{
    public class ResponseBaja
    {
        public string Nombre { get; set; } = string.Empty;
        public string EstadoCPE { get; set; } = string.Empty;
        public string Mensaje { get; set; } = string.Empty;
        public string Historial { get; set; } = string.Empty;
    }
}
