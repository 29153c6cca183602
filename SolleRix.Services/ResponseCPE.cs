/*
 * Carries a name, a message and a file as raw bytes with its file name.
 */
namespace SolleRix.Services
{
    public class ResponseCPE
    {
        public string Nombre { get; set; }
        public byte[] FileData { get; set; }
        public string FileName { get; set; }
        public string Mensaje { get; set; }
    }
}
