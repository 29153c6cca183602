/*
 * Plain data holder for one issuer account, filled column by column by the login query.
 */
namespace ClassToolsLibrary.Entities
{
    public class Emisor
    {
        public string Ruc { get; set; }
        public string Usuario { get; set; }
        public string Correo { get; set; }
        public string Nombres { get; set; }
        public string Perfil { get; set; }

        public Emisor() { }
    }
}
