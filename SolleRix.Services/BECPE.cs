/*
 * Plain data classes for an electronic document request. They are filled by JSON deserialization
 * or by callers, and JsonToOrigen.ConvertJsonToXml reads them to build its XML text. JsonToOrigen
 * can also serialize them back to a .json file with Newtonsoft.Json. Nested objects and lists have
 * no default value, so they stay null unless the request supplies them, and a missing one makes
 * the conversion fail.
 */
using System.Collections.Generic;

namespace SolleRix.Services
{
    /// <summary>
    /// Root of the request. ConvertJsonToXml serializes this whole object before filling the
    /// templates, so every property here also appears in the saved JSON file.
    /// </summary>
    public class BECPE
    {
        public string version_del_ubl { get; set; } = string.Empty;
        /// <summary>
        /// Must contain '-', because ConvertJsonToXml reads the part after the first hyphen. A
        /// value such as "F001-123" is accepted; a value starting with "F" on document type "01"
        /// also adds the payment-form block.
        /// </summary>
        public string serie_y_numero_correlativo { get; set; } = string.Empty;
        public string fecha_de_emision { get; set; } = string.Empty;
        /// <summary>
        /// The exact value "00:00:00" is written as an empty time.
        /// </summary>
        public string hora_de_emision { get; set; } = string.Empty;
        /// <summary>
        /// "01", "03", "07" and "08" pick the document name and PDF template prefix. "07" and "08"
        /// also add the affected-document line built from the two fields below.
        /// </summary>
        public string tipo_de_documento { get; set; } = string.Empty;
        /// <summary>
        /// "PEN", "USD" and "EUR" get a spelled-out currency name. Any other value, null included,
        /// is described as soles.
        /// </summary>
        public string tipo_de_moneda { get; set; } = string.Empty;
        /// <summary>
        /// Only an explicit null is turned into an empty string; the default is already empty.
        /// </summary>
        public string fecha_de_vencimiento { get; set; } = string.Empty;
        public string tipo_de_documento_afectado { get; set; } = string.Empty;
        public string serie_y_numero_de_documento_afectado { get; set; } = string.Empty;
        public string codigo_de_tipo_de_la_nota { get; set; } = string.Empty;
        public string motivo_o_sustento_de_la_nota { get; set; } = string.Empty;
        /// <summary>
        /// No default value: if any of these four objects is null, ConvertJsonToXml throws inside
        /// its try block and returns an empty strCadenaOrigen.
        /// </summary>
        public datos_del_emisor datos_del_emisor { get; set; }
        public datos_del_cliente_o_receptor datos_del_cliente_o_receptor { get; set; }
        public totales totales { get; set; }
        public extras extras { get; set; }
        public List<items> items { get; set; }
        public informacion_adicional informacion_adicional { get; set; }
    }
    public class datos_del_emisor
    {
        public string numero_de_documento { get; set; } = string.Empty;
        public string codigo_del_domicilio_fiscal { get; set; } = string.Empty;
        public string direccion_domicilio_fiscal { get; set; } = string.Empty;
        public string ubigeo_domicilio_fiscal { get; set; } = string.Empty;
        public string departamento_domicilio_fiscal { get; set; } = string.Empty;
        public string provincia_domicilio_fiscal { get; set; } = string.Empty;
        public string distrito_domicilio_fiscal { get; set; } = string.Empty;
    }
    public class datos_del_cliente_o_receptor
    {
        public string numero_de_documento { get; set; } = string.Empty;
        public string tipo_de_documento { get; set; } = string.Empty;
        public string apellidos_y_nombres_o_razon_social { get; set; } = string.Empty;
    }
    /// <summary>
    /// Amounts are kept as strings. Gravadas, inafectas, exoneradas, descuento global, IGV and ISC
    /// are parsed with Convert.ToDecimal under the current culture, so an empty string aborts the
    /// conversion while null counts as 0.
    /// </summary>
    public class totales
    {
        public string total_operaciones_gravadas { get; set; }
        public string total_operaciones_exoneradas { get; set; }
        public string total_operaciones_inafectas { get; set; }
        public string total_operaciones_gratuitas { get; set; }
        public string sumatoria_igv { get; set; }
        public string sumatoria_isc { get; set; }
        public string total_de_la_venta { get; set; }
        public string total_descuento_global { get; set; }
        public string porcentaje_descuento_global { get; set; }
    }
    public class extras
    {
        public string forma_de_pago { get; set; } = string.Empty;
        public string formato_pdf { get; set; } = string.Empty;
        public string dirección { get; set; } = string.Empty;
    }
    /// <summary>
    /// Each entry becomes one detail line, numbered from 1 in list order.
    /// </summary>
    public class items
    {
        public string codigo_interno_del_producto { get; set; }
        public string descripcion_detallada { get; set; }
        public string unidad_de_medida { get; set; }
        public string cantidad_de_unidades { get; set; }
        public string valor_unitario { get; set; }
        public string codigo_de_tipo_de_precio { get; set; }
        public string precio_de_venta_unitario_valor_referencial { get; set; }
        public string afectacion_al_igv { get; set; }
        public string porcentaje_de_igv { get; set; }
        public string monto_de_igv { get; set; }
        public string valor_de_venta_por_item { get; set; }
        public string total_por_item { get; set; }
    }
    public class informacion_adicional
    {
        public string tipo_de_operacion { get; set; } = string.Empty;
        public List<leyendas> leyendas { get; set; }
    }
    public class leyendas
    {
        public string str { get; set; }
    }
    /// <summary>
    /// Carries a document number and a reason as strings, both defaulting to empty.
    /// </summary>
    public class BECPEAnular
    {
        public string numero_documento { get; set; } = string.Empty;
        public string motivo_anulacion { get; set; } = string.Empty;
    }
}
