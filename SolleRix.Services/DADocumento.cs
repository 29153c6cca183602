/*
 * Updates a stored document header through the stored procedure ade2100_updatecabeceraPdfCdr. The
 * connection string given to the constructor is decrypted once with HelperString.MainDesencriptar,
 * and every call reuses the same connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ClassToolsLibrary.Tools;

namespace SolleRix.Services
{
    public class DADocumento
    {
        /// <summary>
        /// Shared by every call on this instance; each call opens it and closes it again.
        /// </summary>
        SqlConnection cn = new SqlConnection();

        public DADocumento(string con)
        {
            cn.ConnectionString = HelperString.MainDesencriptar(con);
        }

        public bool daActualizarCabeceraPdfCdr(string numcpe, string Pdf, string Cdr, string EnvCorreo, int opc)
        {

            string[] partes = numcpe.Split('-');
            bool valor = false;
            try
            {

                SqlCommand comando = new SqlCommand("ade2100_updatecabeceraPdfCdr", cn);

                comando.Parameters.AddWithValue("@IdDoc", numcpe);
                comando.Parameters.AddWithValue("@Pdf", Pdf);
                comando.Parameters.AddWithValue("@Cdr", Cdr);
                comando.Parameters.AddWithValue("@EnvCorreo", EnvCorreo);
                comando.Parameters.AddWithValue("@opc", opc);

                comando.CommandType = CommandType.StoredProcedure;
                cn.Open();
                comando.ExecuteNonQuery();
                cn.Close();
                valor = true;
            }
            catch (Exception)
            {
                cn.Close();
                valor = false;
            }
            return valor;
        }
    }
}
