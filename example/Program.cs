/*
 * Runs every job once from the command line. It reads the stored connection string, logs in with
 * ruc, user and password, and registers a fresh token. It then turns the JSON document into origin
 * XML and updates that document's header by its number. The connection text from the first step
 * goes unchanged to each data call, and the conversion's result supplies the number for the final
 * update.
 */
using System;
using System.IO;
using ClassToolsLibrary;
using Newtonsoft.Json;
using SolleRix.Services;

namespace Example
{
    /// <summary>
    /// Calls every job: Example.exe conexion.txt ruc usuario clave documento.json
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // The tests show this returns the file's encrypted text, which the data classes take
            // as is.
            string con = daTokenService.obtenerCadena(args[0]);

            var emisor = new daEmisor().DAEmisor(args[1], args[2], args[3], con);
            // A wrong password gives null, and the tests show that an unreachable server does too.
            if (emisor == null)
            {
                Console.WriteLine("Login refused.");
                return;
            }
            Console.WriteLine("Profile: " + emisor.Ruc + " | " + emisor.Usuario + " | " + emisor.Correo + " | " + emisor.Perfil + " | " + emisor.Nombres);
            Console.WriteLine("Token registered: " + new daEmisor().daRegisterToken(emisor.Ruc, Guid.NewGuid().ToString(), con));

            // The build put GLOBAL/plantillaUBLORIGEN here; a deployment holds <ruc>/JSON/ beside it.
            string carpeta = AppDomain.CurrentDomain.BaseDirectory;
            var documento = JsonConvert.DeserializeObject<BECPE>(File.ReadAllText(args[4]));
            // The conversion saves a copy of the JSON under <ruc>/JSON, so that folder is created
            // first.
            Directory.CreateDirectory(Path.Combine(carpeta, documento.datos_del_emisor.numero_de_documento, "JSON"));
            var res = new JsonToOrigen(carpeta).ConvertJsonToXml(documento, 1);
            Console.WriteLine("Document: " + res.strNumcpe + ", PDF format: " + res.strFormato_pdf);
            Console.WriteLine(res.strCadenaOrigen);

            Console.WriteLine("Header updated: " + new DADocumento(con).daActualizarCabeceraPdfCdr(res.strNumcpe, "1", "1", "0", 1));
        }
    }
}
