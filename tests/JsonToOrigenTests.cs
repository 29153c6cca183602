/*
 * Tests the conversion of a BECPE document into origin XML, using example/factura.json as input
 * and the template folder beside the test assembly. Raiz climbs from that folder to the solution
 * root to find the example files, and the SQL fixture uses it too. One test checks an invoice's
 * fields, its amount in words, its PDF format name, the saved JSON copy and the escaping of XML
 * special characters. The other checks a credit note's extra fields and an empty result for a
 * serie with no hyphen.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Newtonsoft.Json;
using SolleRix.Services;
using Xunit;

namespace Tests
{
    public class JsonToOrigenTests
    {
        // The build puts GLOBAL/plantillaUBLORIGEN beside the test assembly; the test host gives its folder without the final '/'.
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";

        public static string Raiz(string ruta)
        {
            var carpeta = new DirectoryInfo(Base);
            // Climbs parent folders until one holds SolleRix.slnx; Raiz("") gives that folder
            // itself.
            while (!File.Exists(Path.Combine(carpeta.FullName, "SolleRix.slnx")))
            {
                carpeta = carpeta.Parent;
            }
            return Path.Combine(carpeta.FullName, ruta);
        }

        static BECPE Factura()
        {
            // The document is deserialized afresh on each call, so a test can change its copy
            // without touching another's.
            return JsonConvert.DeserializeObject<BECPE>(File.ReadAllText(Raiz("example/factura.json")));
        }

        [Fact]
        public void ConvertJsonToXml_TurnsAFacturaIntoItsOriginXmlAndSavesItsJson()
        {
            // The conversion writes its JSON copy into <ruc>/JSON under Base, and the end of this
            // test reads it back.
            Directory.CreateDirectory(Base + "20100000001/JSON");
            var res = new JsonToOrigen(Base).ConvertJsonToXml(Factura(), 1);

            string xml = res.strCadenaOrigen;
            // The document number joins the ruc, type 01 and the serie-number.
            Assert.Contains("<numcpe>20100000001-01-F001-00000123</numcpe>", xml);
            Assert.Contains("<NombreDocumento>Invoice</NombreDocumento>", xml);
            Assert.Contains("<FVencimiento>2026-12-31</FVencimiento>", xml);
            Assert.Contains("<HoEmision>10:30:00</HoEmision>", xml);
            Assert.Contains("<LnNroOrden>1</LnNroOrden>", xml);
            Assert.Contains("<LnDescrip>PRODUCTO UNO</LnDescrip>", xml);
            Assert.Contains("<LnNroOrden>2</LnNroOrden>", xml);
            Assert.Contains("<LnDescrip>SERVICIO DOS</LnDescrip>", xml);
            // The 118.00 total comes out through MontoLiteral, as in its own test.
            Assert.Contains("<MontoLiteral>CIENTO DIECIOCHO CON 00/100 SOLES</MontoLiteral>", xml);
            Assert.Contains("<FormaPago>Contado</FormaPago>", xml);
            Assert.Contains("<ExID>3</ExID><ExDato>AV. CLIENTE 456</ExDato>", xml);
            Assert.Contains("<TotSubTotal>100.00</TotSubTotal>", xml);
            // No "**" may remain in the output; the credit note test repeats this check.
            Assert.DoesNotContain("**", xml);
            Assert.Equal("20100000001-01-F001-00000123", res.strNumcpe);
            // The format name carries a type prefix, then T and the ruc; a credit note gives NotC
            // instead of Fac.
            Assert.Equal("Fac_T_20100000001", res.strFormato_pdf);
            // The copy is named after the document number and keeps the serie as it was in the
            // input.
            var guardado = JsonConvert.DeserializeObject<BECPE>(File.ReadAllText(Base + "20100000001/JSON/20100000001-01-F001-00000123.json"));
            Assert.Equal("F001-00000123", guardado.serie_y_numero_correlativo);

            var conSimbolos = Factura();
            conSimbolos.datos_del_cliente_o_receptor.apellidos_y_nombres_o_razon_social = "PEREZ & HIJOS <SAC>";
            conSimbolos.items[0].descripcion_detallada = "TUBO < 1 PULG";
            // Parsing with XDocument succeeds only if &, < and > were escaped, and reading the
            // elements back gives the original text.
            var origen = XDocument.Parse(new JsonToOrigen(Base).ConvertJsonToXml(conSimbolos, 0).strCadenaOrigen).Root;
            Assert.Equal("PEREZ & HIJOS <SAC>", (string)origen.Element("RecNombre"));
            Assert.Equal("TUBO < 1 PULG", (string)origen.Element("LINEAS").Element("LINEA").Element("LnDescrip"));
        }

        [Fact]
        public void ConvertJsonToXml_NotaDeCreditoAndBadSerie()
        {
            var nota = Factura();
            // Type 07, together with the note's code, reason and affected document, turns the
            // output into a CreditNote.
            nota.tipo_de_documento = "07";
            nota.serie_y_numero_correlativo = "FC01-00000007";
            nota.codigo_de_tipo_de_la_nota = "01";
            nota.motivo_o_sustento_de_la_nota = "ANULACION DE LA OPERACION";
            nota.tipo_de_documento_afectado = "01";
            nota.serie_y_numero_de_documento_afectado = "F001-00000123";
            var res = new JsonToOrigen(Base).ConvertJsonToXml(nota, 0);
            Assert.Contains("<NombreDocumento>CreditNote</NombreDocumento>", res.strCadenaOrigen);
            Assert.Contains("<MotivoNota>ANULACION DE LA OPERACION</MotivoNota>", res.strCadenaOrigen);
            // The affected serie and its type appear side by side.
            Assert.Contains("<NSerieCorrelativo>F001-00000123</NSerieCorrelativo><NTipoDoc>01</NTipoDoc>", res.strCadenaOrigen);
            Assert.DoesNotContain("**", res.strCadenaOrigen);
            Assert.Equal("NotC_T_20100000001", res.strFormato_pdf);

            var sinGuion = Factura();
            sinGuion.serie_y_numero_correlativo = "F00100000123";
            // A serie without a hyphen gives an empty origin string instead of an exception.
            Assert.Equal("", new JsonToOrigen(Base).ConvertJsonToXml(sinGuion, 0).strCadenaOrigen);
        }
    }
}
