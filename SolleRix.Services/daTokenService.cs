/*
 * Reads a whole text file into a string. obtenerCadena blocks on ReadToEndAsync's result, and the
 * using block disposes the reader even when reading throws.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using SolleRix.Services;

namespace SolleRix.Services
{
    public class daTokenService
    {
        public daTokenService()
        {
        }
        public static string obtenerCadena(string path)
        {
            string cadena = "";
            using (StreamReader reader = new StreamReader(path))
            {
                cadena = reader.ReadToEndAsync().Result;
                reader.Close();
            }
            return cadena;
        }
    }


}
