/*
 * Builds an XML text from a BECPE request by filling **Name** placeholders in template files read
 * from PathFile + "GLOBAL\plantillaUBLORIGEN\". ConvertJsonToXml can first save the request as
 * JSON under the issuer's folder. It then loads the main template into the shared field
 * PlantillaOrigenText and replaces placeholders with escaped request values, fixed values and
 * computed totals. getLineaNota returns a fragment, while getFormaPago and getLineasDetalle write
 * straight into PlantillaOrigenText, so they must run after the main template is loaded. Any
 * exception is swallowed, and the caller sees an empty strCadenaOrigen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SolleRix.Services
{
    public class JsonToOrigen
    {
        public string cadena = "";
        public string cadenafinal = "";
        /// <summary>
        /// Working text of the current conversion. It is reset at the start of each
        /// ConvertJsonToXml call, and helper methods replace placeholders in it directly.
        /// </summary>
        public string PlantillaOrigenText = "";
        /// <summary>
        /// Set to "&lt;ruc&gt;-&lt;tipo&gt;-&lt;serie-numero&gt;" by each conversion.
        /// </summary>
        public string numcpe = "";
        /// <summary>
        /// Encoding used by LOG when appending to its file.
        /// </summary>
        System.Text.Encoding ISO_8859_1 = System.Text.Encoding.GetEncoding("ISO-8859-1");
        public string EnvioInputProceso = "";
        private string PathFile = "";
        public string montoliteral = "";
        /// <summary>
        /// Incremented once for each conversion that gets past the optional JSON write.
        /// </summary>
        int co = 0;

        /// <summary>
        /// PathFile is the base folder of GLOBAL\ and of each issuer's &lt;ruc&gt;\JSON\; give it absolute, ending in '/'.
        /// </summary>
        public JsonToOrigen(string PathFile)
        {
            this.PathFile = PathFile;
        }
        /**********************************/
        // JSON TO XML 
        /**********************************/
        public Response ConvertJsonToXml(BECPE bECPE, int No)
        {
            // Starts with every string empty. Fields set before a failure stay set, but
            // strCadenaOrigen is cleared in the catch.
            Response objres = new Response();
            numcpe = "";
            PlantillaOrigenText = "";
            montoliteral = "";
            try
            {
                // Example: issuer R, type "01" and correlativo "F001-123" give "R-01-F001-123".
                // This value also names the JSON file.
                numcpe = bECPE.datos_del_emisor.numero_de_documento + "-" + bECPE.tipo_de_documento + "-" + bECPE.serie_y_numero_correlativo;
                objres.strNumcpe = numcpe;
                objres.strRuc = bECPE.datos_del_emisor.numero_de_documento;
                objres.strFechaEmision = bECPE.fecha_de_emision;
                objres.strTipoDoc = bECPE.tipo_de_documento;
                // Serialized before any template work, so the saved file holds the request as
                // received.
                var JsonParametro_string = Newtonsoft.Json.JsonConvert.SerializeObject(bECPE);

                // Only No == 1 saves the JSON; any other value skips the file write.
                if (No == 1)
                {
                    string carpetaJson = this.PathFile + objres.strRuc + "\\JSON\\";
                    string archivoJson = carpetaJson + objres.strNumcpe + ".json";
                    // Both paths are resolved to full paths and must stay under their base folder.
                    // A RUC or numcpe containing ".." or separators that leave PathFile is
                    // rejected, and the exception ends in the catch. The JSON folder must already
                    // exist, because File.WriteAllText creates no directories.
                    if (!RutaDentroDe(this.PathFile, carpetaJson) || !RutaDentroDe(carpetaJson, archivoJson))
                    {
                        throw new ArgumentException("Número de documento no válido.");
                    }
                    System.IO.File.WriteAllText(archivoJson, JsonParametro_string);
                }

                MontoLiteral objMonto = new MontoLiteral();
                co++;
                PlantillaOrigenText = "";
                // The main template is read from disk on every call, so edits to it take effect
                // without a restart.
                PlantillaOrigenText = System.IO.File.ReadAllText(this.PathFile + "GLOBAL\\plantillaUBLORIGEN\\PlantillaOrigen_V2FP.xml");

                // Without a '-' in the correlativo, index 1 does not exist, and the resulting
                // exception aborts the conversion.
                string[] correlativo = bECPE.serie_y_numero_correlativo.Split('-');

                switch (correlativo[1].Length)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    default:
                        break;
                }
                string FVencimiento = bECPE.fecha_de_vencimiento;
                string HoEmision = bECPE.hora_de_emision;
                string TMonedaDes = "";
                // Only null is replaced; an empty string is already usable as is.
                if (bECPE.fecha_de_vencimiento == null)
                {
                    FVencimiento = "";
                }
                if (bECPE.hora_de_emision == "00:00:00")
                {
                    HoEmision = "";
                }
                switch (bECPE.tipo_de_moneda)
                {
                    case "PEN":
                        TMonedaDes = "SOLES";
                        break;
                    case "USD":
                        TMonedaDes = "DOLARES AMERICANOS";
                        break;
                    case "EUR":
                        TMonedaDes = "EUROS";
                        break;
                    default:
                        TMonedaDes = "SOLES";
                        break;
                }
                // String.Replace changes every occurrence of the placeholder. TextoXml returns
                // null for a null value, and Replace with null removes the placeholder.
                PlantillaOrigenText = PlantillaOrigenText.Replace("**numcpe**", TextoXml(numcpe));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TipoCE**", TextoXml(bECPE.tipo_de_documento));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**ID_CE**", TextoXml(bECPE.serie_y_numero_correlativo));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**Toperacion**", TextoXml(bECPE.informacion_adicional.tipo_de_operacion));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**FEmision**", TextoXml(bECPE.fecha_de_emision));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TMoneda**", TextoXml(bECPE.tipo_de_moneda));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**FVencimiento**", TextoXml(FVencimiento));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**HoEmision**", TextoXml(HoEmision));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TMonedaDesc**", TMonedaDes);

                // Fixed values that do not depend on the request.
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiTpoDoc**", "6");//Siempre es 6
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiNumDoc**", TextoXml(bECPE.datos_del_emisor.numero_de_documento));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiNombre**", "EMPRESA MODELO E.I.R.L.");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiNComer**", "EMPRESA MODELO E.I.R.L.");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiUbigeo**", TextoXml(bECPE.datos_del_emisor.ubigeo_domicilio_fiscal));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiDirFiscal**", TextoXml(bECPE.datos_del_emisor.direccion_domicilio_fiscal));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiDirProvin**", TextoXml(bECPE.datos_del_emisor.provincia_domicilio_fiscal));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiDirDepart**", TextoXml(bECPE.datos_del_emisor.departamento_domicilio_fiscal));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiDirDistrito**", TextoXml(bECPE.datos_del_emisor.distrito_domicilio_fiscal));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**EmiCodPais**", "PE");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**LocalAnexo**", TextoXml(bECPE.datos_del_emisor.codigo_del_domicilio_fiscal));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**RecTpoDoc**", TextoXml(bECPE.datos_del_cliente_o_receptor.tipo_de_documento));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**RecNumDocu**", TextoXml(bECPE.datos_del_cliente_o_receptor.numero_de_documento));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**RecNombre**", TextoXml(bECPE.datos_del_cliente_o_receptor.apellidos_y_nombres_o_razon_social));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**RecDirFiscal**", "-");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**RecDirProvin**", "-");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**RecDirDepart**", "-");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**RecDirDistrito**", "-");
                /**********************************/
                //totales
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotVtaGrab**", bECPE.totales.total_operaciones_gravadas);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotVtaInaf**", bECPE.totales.total_operaciones_inafectas);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotVtaExon**", bECPE.totales.total_operaciones_exoneradas);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotVtaGrat**", TextoXml(bECPE.totales.total_operaciones_gratuitas));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotTotDscto**", "0.00");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotSumIGV**", bECPE.totales.sumatoria_igv);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotSumISC**", bECPE.totales.sumatoria_isc);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotSumOTrib**", "0.00");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotSumOCargo**", "0.00");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotDctoGlobal**", bECPE.totales.total_descuento_global);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotAnticipo**", "0.00");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotImporTotal**", bECPE.totales.total_de_la_venta);
                //monto literal
                montoliteral = objMonto.Convertir(bECPE.totales.total_de_la_venta, true, bECPE.tipo_de_moneda);
                // Leading whitespace of the Convertir result is trimmed before insertion.
                PlantillaOrigenText = PlantillaOrigenText.Replace("**MontoLiteral**", montoliteral.TrimStart());
                /***************************************/

                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotVtaExport**", "0.00");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotDctoGlobalPorcentaje**", TextoXml(bECPE.totales.porcentaje_descuento_global));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotDctoGlobalBase**", "0.00");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotRedondeo**", "0.00");
                decimal TotSubTotal = 0;
                // Sum of gravadas, inafectas and exoneradas, rounded to 2 places with
                // decimal.Round's default to-even rule (1.005 becomes 1.00). Example: 100.00 + 0 +
                // 50.00 = 150.00. ToString then uses the current culture's decimal separator.
                TotSubTotal = decimal.Round((Convert.ToDecimal(bECPE.totales.total_operaciones_gravadas) + Convert.ToDecimal(bECPE.totales.total_operaciones_inafectas) + Convert.ToDecimal(bECPE.totales.total_operaciones_exoneradas)), 2);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotSubTotal**", TotSubTotal.ToString());
                //TotSubPrecioVenta = TotSubTotal - total_descuento_global + sumatoria_igv
                decimal TotSubPrecioVenta = 0;
                // Example: 150.00 - 10.00 + 18.00 = 158.00.
                TotSubPrecioVenta = decimal.Round(((TotSubTotal - Convert.ToDecimal(bECPE.totales.total_descuento_global) + Convert.ToDecimal(bECPE.totales.sumatoria_igv))), 2);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotSubPrecioVenta**", TotSubPrecioVenta.ToString());
                //Se agrega la suma de de los montos por impuesto en un solo campo
                decimal TotSumaImpuestos = 0;
                // Example: IGV 18.00 + ISC 2.50 = 20.50.
                TotSumaImpuestos = decimal.Round((Convert.ToDecimal(bECPE.totales.sumatoria_igv) + Convert.ToDecimal(bECPE.totales.sumatoria_isc)), 2);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotSumaImpuestos**", TotSumaImpuestos.ToString());
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TotBaseISC**", "0.00");
                string LineaOrigenNota = "";
                string TpoNota = "";
                string MotivoNota = "";
                // For types other than "07" and "08", the three note placeholders are replaced
                // with empty text.
                if (bECPE.tipo_de_documento == "07" || bECPE.tipo_de_documento == "08")
                {
                    TpoNota = bECPE.codigo_de_tipo_de_la_nota;
                    MotivoNota = bECPE.motivo_o_sustento_de_la_nota;
                    LineaOrigenNota = this.getLineaNota(bECPE.tipo_de_documento_afectado, bECPE.serie_y_numero_de_documento_afectado);
                }
                PlantillaOrigenText = PlantillaOrigenText.Replace("**LineaOrigenNota**", LineaOrigenNota);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**TpoNota**", TextoXml(TpoNota));
                PlantillaOrigenText = PlantillaOrigenText.Replace("**MotivoNota**", TextoXml(MotivoNota));
                string CorreoPara = "";
                string CorreoCC = "";
                string CorreoCCO = "";
                // The three mail placeholders are always emptied here.
                PlantillaOrigenText = PlantillaOrigenText.Replace("**CorreoPara**", CorreoPara);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**CorreoCC**", CorreoCC);
                PlantillaOrigenText = PlantillaOrigenText.Replace("**CorreoCCO**", CorreoCCO);
                // For an "01" document whose series starts with "F", getFormaPago replaces
                // **LineaFormaPago** with the "Contado" fragment. The replacement right after the
                // if block then finds nothing left, so it only clears the placeholder for every
                // other document.
                if (bECPE.tipo_de_documento == "01" && bECPE.serie_y_numero_correlativo.StartsWith("F"))
                {
                    string FormaPago = "Contado";
                    string MntPnd = "0.00";
                    string Cuotas = "";
                    this.getFormaPago(FormaPago, MntPnd, Cuotas);
                }
                PlantillaOrigenText = PlantillaOrigenText.Replace("**LineaFormaPago**", "");
                // Fills **LineaDetalle**; a null item list throws and aborts the conversion.
                this.getLineasDetalle(bECPE.items);
                string ExDato = "";
                string LineasExtra = "";

                // One extras template is filled three times, with IDs 1, 2 and 3, holding
                // forma_de_pago, formato_pdf and dirección. A null extras object or field throws
                // through ToString.
                string Plantilla = System.IO.File.ReadAllText(this.PathFile + "GLOBAL\\plantillaUBLORIGEN\\PlantillaOrigenExtras.xml");
                LineasExtra = Plantilla.Replace("**ExID**", "1");
                LineasExtra = LineasExtra.Replace("**ExDato**", TextoXml(bECPE.extras.forma_de_pago.ToString())) + "\n";
                ExDato += LineasExtra;
                LineasExtra = Plantilla.Replace("**ExID**", "2");
                LineasExtra = LineasExtra.Replace("**ExDato**", TextoXml(bECPE.extras.formato_pdf.ToString())) + "\n";
                ExDato += LineasExtra;
                LineasExtra = Plantilla.Replace("**ExID**", "3");
                LineasExtra = LineasExtra.Replace("**ExDato**", TextoXml(bECPE.extras.dirección.ToString())) + "\n";
                ExDato += LineasExtra;

                PlantillaOrigenText = PlantillaOrigenText.Replace("**LineaExtras**", "\n\t<EXTRAS>\n" + ExDato + "\t</EXTRAS>");

                string PlantillaA4 = "";
                string PlantillaTicket = "";
                // For any other type, **NombreDocumento** stays in the text and PlantillaA4 stays
                // empty.
                switch (bECPE.tipo_de_documento)
                {
                    case "01":
                        PlantillaOrigenText = PlantillaOrigenText.Replace("**NombreDocumento**", "Invoice");
                        PlantillaA4 = "Fac_" + objres.strRuc;
                        break;
                    case "03":
                        PlantillaOrigenText = PlantillaOrigenText.Replace("**NombreDocumento**", "Invoice");
                        PlantillaA4 = "Bol_" + objres.strRuc;
                        break;
                    case "07":
                        PlantillaOrigenText = PlantillaOrigenText.Replace("**NombreDocumento**", "CreditNote");
                        PlantillaA4 = "NotC_" + objres.strRuc;
                        break;
                    case "08":
                        PlantillaOrigenText = PlantillaOrigenText.Replace("**NombreDocumento**", "DebitNote");
                        PlantillaA4 = "NotD_" + objres.strRuc;
                        break;
                }
                PlantillaOrigenText = PlantillaOrigenText.Replace("**PlantillaA4**", TextoXml(PlantillaA4));
                // Every '_' gets "_T_" in its place: "Fac_R" becomes "Fac_T_R". This ticket name
                // is the value returned in strFormato_pdf.
                PlantillaTicket = PlantillaA4.Replace("_", "_T_");
                PlantillaOrigenText = PlantillaOrigenText.Replace("**PlantillaTicket**", TextoXml(PlantillaTicket));                
                objres.strFormato_pdf = PlantillaTicket;
                // Runs last so that every inserted template fragment is decoded too. &amp; is
                // decoded after &lt; and &gt;, so "&amp;lt;" ends as "&lt;" and not "<". Request
                // text passed through TextoXml uses numeric references and is left untouched.
                PlantillaOrigenText = PlantillaOrigenText.Replace("&lt;", "<");
                PlantillaOrigenText = PlantillaOrigenText.Replace("&gt;", ">");
                PlantillaOrigenText = PlantillaOrigenText.Replace("&amp;", "&");
                objres.strCadenaOrigen = PlantillaOrigenText;
            }
            catch (Exception ex)
            {
                string mesaje = ex.Message;
                objres.strCadenaOrigen = "";
            }

            return objres;
        }
       
        /// <summary>
        /// GetFullPath resolves ".." segments. The separator appended to the base stops
        /// "C:\base2\x" from matching base "C:\base". An empty base means the current directory,
        /// and the comparison ignores case.
        /// </summary>
        private static bool RutaDentroDe(string carpetaBase, string ruta)
        {
            string raiz = Path.GetFullPath(string.IsNullOrEmpty(carpetaBase) ? "." : carpetaBase);
            if (!raiz.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                raiz += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(ruta).StartsWith(raiz, StringComparison.OrdinalIgnoreCase);
        }

        // Request text goes into the XML as character data. Its &, < and > become numeric references,
        // which the decoding of &lt;, &gt; and &amp; at the end of ConvertJsonToXml leaves as they are.
        private static string TextoXml(string texto)
        {
            // A null input stays null, which makes the caller's Replace remove the placeholder.
            return texto == null ? null : texto.Replace("&", "&#38;").Replace("<", "&#60;").Replace(">", "&#62;");
        }

        /// <summary>
        /// Appends one line to a monthly file, for example "...\LOG\03-2024\log_Monto_03-2024.txt"
        /// under a fixed folder inside PathFile, and creates the month folder first if it is
        /// absent.
        /// </summary>
        private void LOG(string men)
        {
            string fecha = DateTime.Now.ToString("dd-MM-yyyy");
            string fechamensual = DateTime.Now.ToString("MM-yyyy");
            if (!Directory.Exists(PathFile + "20000000001\\INICIO\\LOG\\" + fechamensual + "\\"))
            {
                Directory.CreateDirectory(PathFile + "20000000001\\INICIO\\LOG\\" + fechamensual + "\\");
            }
            using (StreamWriter outputFile = new StreamWriter(PathFile + "20000000001\\INICIO\\LOG\\" + fechamensual + "\\log_Monto_" + fechamensual + ".txt", true, ISO_8859_1))
            {
                outputFile.WriteLine(men);
                outputFile.Close();
            }
        }
        /// <summary>
        /// Fills the note template with the affected document's series and type. The leading
        /// newline places the fragment on its own line where **LineaOrigenNota** sits.
        /// </summary>
        private string getLineaNota(string tipo_de_documento_afectado, string serie_y_numero_de_documento_afectado)
        {
            string Plantilla = System.IO.File.ReadAllText(this.PathFile + "GLOBAL\\plantillaUBLORIGEN\\PlantillaOrigenNota.xml");
            string LineaXmlNota = "";

            LineaXmlNota = Plantilla.Replace("**NSerieCorrelativo**", TextoXml(serie_y_numero_de_documento_afectado));
            LineaXmlNota = LineaXmlNota.Replace("**NTipoDoc**", TextoXml(tipo_de_documento_afectado));
            string res = "\n" + LineaXmlNota;
            return res;
        }
        /// <summary>
        /// The detail template is read again for each item and filled with that item's values. Two
        /// items give LnNroOrden 1 and 2, and an empty list still yields an empty LINEAS block.
        /// </summary>
        private void getLineasDetalle(List<items> listItems)
        {

            int NroLinea = 0;
            string PlantillaLinea = "";
            string LineasDetalle = "";
            foreach (items item in listItems)
            {
                NroLinea++;
                string Plantilla = System.IO.File.ReadAllText(this.PathFile + "GLOBAL\\plantillaUBLORIGEN\\PlantillaOrigenLineaDet.xml");
                PlantillaLinea = "";
                PlantillaLinea = Plantilla.Replace("**LnNroOrden**", NroLinea.ToString());
                PlantillaLinea = PlantillaLinea.Replace("**LnUndMed**", TextoXml(item.unidad_de_medida));
                PlantillaLinea = PlantillaLinea.Replace("**LnCantidad**", TextoXml(item.cantidad_de_unidades));
                PlantillaLinea = PlantillaLinea.Replace("**LnCodProd**", TextoXml(item.codigo_interno_del_producto));
                PlantillaLinea = PlantillaLinea.Replace("**LnDescrip**", TextoXml(item.descripcion_detallada));
                PlantillaLinea = PlantillaLinea.Replace("**LnCodAfectIGV**", TextoXml(item.afectacion_al_igv));
                PlantillaLinea = PlantillaLinea.Replace("**LnValUnit**", TextoXml(item.valor_unitario));
                PlantillaLinea = PlantillaLinea.Replace("**LnMntPrcVta**", TextoXml(item.precio_de_venta_unitario_valor_referencial));
                PlantillaLinea = PlantillaLinea.Replace("**LnValVta**", TextoXml(item.valor_de_venta_por_item));
                PlantillaLinea = PlantillaLinea.Replace("**LnMntIGV**", TextoXml(item.monto_de_igv));
                PlantillaLinea = PlantillaLinea.Replace("**LnPorcIGV**", TextoXml(item.porcentaje_de_igv));
                PlantillaLinea = PlantillaLinea.Replace("**LnDescMnto**", "0.00");
                PlantillaLinea = PlantillaLinea.Replace("**LnCodSUNAT**", "");
                PlantillaLinea += "\n";
                LineasDetalle += PlantillaLinea;


            }
            PlantillaOrigenText = PlantillaOrigenText.Replace("**LineaDetalle**", "\n\t<LINEAS>\n\t" + LineasDetalle + "\n\t</LINEAS>");
        }

        /// <summary>
        /// The payment template is split on '|': segment 0 is the cash block, segment 1 the credit
        /// header, and segment 2 the per-instalment block. Any FormaPago other than "Contado" or
        /// "Credito" clears the placeholder.
        /// </summary>
        private void getFormaPago(string FormaPago, string MntPnd, string Cuotas)
        { 
            string[] Extras = System.IO.File.ReadAllText(PathFile + "GLOBAL\\plantillaUBLORIGEN\\PlantillaOrigenFormaPago.xml").Split('|');
            string LineasCuotas = "";
            string PlantillaXML = "";
            if (FormaPago == "Contado")
            {
                PlantillaXML = Extras[0];
            }
            else if (FormaPago == "Credito")
            {
                PlantillaXML = Extras[1];
                PlantillaXML = PlantillaXML.Replace("**MonNetPnd**", MntPnd);

                // Cuotas has the form "id[monto[fecha|id[monto[fecha". An entry with fewer than
                // three '['-separated parts throws IndexOutOfRangeException.
                foreach (string cuota in Cuotas.Split('|'))
                {
                    string[] data = cuota.Split('[');
                    string PlantillaCuota = Extras[2];
                    PlantillaCuota = PlantillaCuota.Replace("**CID**", data[0]);
                    PlantillaCuota = PlantillaCuota.Replace("**CMonUni**", data[1]);
                    PlantillaCuota = PlantillaCuota.Replace("**CFecUni**", data[2]);
                    LineasCuotas += PlantillaCuota;
                }
                PlantillaXML = PlantillaXML.Replace("**LineaFPagoCuotas**", LineasCuotas);
            }

            PlantillaOrigenText = PlantillaOrigenText.Replace("**LineaFormaPago**", PlantillaXML);
        }
    }
}
