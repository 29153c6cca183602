/*
 * Runs stored procedures on SQL Server to register a token and to log an issuer in. Both methods
 * decrypt the given connection text with HelperString, open a fresh connection, run one procedure
 * and close the connection. Errors are swallowed: registration reports false and login returns
 * null.
 */
using ClassToolsLibrary.Entities;
using System;
using System.Data;
using System.Data.SqlClient;
using ClassToolsLibrary.Tools;

namespace ClassToolsLibrary
{
    public class daEmisor
    {
        public daEmisor() { }

        public bool daRegisterToken(string ruc, string token, string con)
        {
            // The date is sent as dd-MM-yyyy text taken from local time, not as a date type.
            var fechaemision = DateTime.Now.ToString("dd-MM-yyyy");
            var SqlConnection = new SqlConnection();

            try
            {
                SqlConnection.ConnectionString = HelperString.MainDesencriptar(con);
                var sqlCom = new SqlCommand("[dbo].[ade2100.RegisterToken]", SqlConnection);
                sqlCom.Parameters.AddWithValue("@Ruc", ruc);
                sqlCom.Parameters.AddWithValue("@Token", token);
                sqlCom.Parameters.AddWithValue("@Fecha", fechaemision);

                sqlCom.CommandType = CommandType.StoredProcedure;
                SqlConnection.Open();
                sqlCom.ExecuteNonQuery();
                SqlConnection.Close();
                // True means only that the procedure ran without throwing, since the affected row
                // count is not checked.
                return true;
            }
            catch (Exception Ex)
            {
                SqlConnection.Close();
                var descrip = Ex.Message;
                return false;
            }
        }

        public Emisor DAEmisor(string ruc, string usuario, string clave, string con)
        {
            var SqlConnection = new SqlConnection();
            Emisor objEmisor = null;

            try
            {
                SqlConnection.ConnectionString = HelperString.MainDesencriptar(con);
                var sqlCom = new SqlCommand("ade2100.LoginToken", SqlConnection);
                sqlCom.Parameters.AddWithValue("@Ruc", ruc);
                sqlCom.Parameters.AddWithValue("@Usuario", usuario);
                sqlCom.Parameters.AddWithValue("@Clave", clave);

                sqlCom.CommandType = CommandType.StoredProcedure;
                SqlConnection.Open();
                var sqlRea = sqlCom.ExecuteReader();

                // With several rows, each builds a new Emisor and only the last survives, while no
                // rows leaves the result null.
                while (sqlRea.Read())
                {
                    try
                    {
                        objEmisor = new Emisor();
                        // Columns are read by position as ruc, user, mail, profile, then names. A
                        // NULL column makes GetString throw an exception that is not a
                        // SqlException, so it skips the inner catch and the outer catch returns
                        // null.
                        objEmisor.Ruc = sqlRea.GetString(0).Trim();
                        objEmisor.Usuario = sqlRea.GetString(1).Trim();
                        objEmisor.Correo = sqlRea.GetString(2).Trim();
                        objEmisor.Perfil = sqlRea.GetString(3).Trim();
                        objEmisor.Nombres = sqlRea.GetString(4).Trim();
                    }
                    catch (SqlException ex)
                    {
                        var descrip = ex.Message;
                    }
                }
                sqlRea.Close();
                SqlConnection.Close();
            }
            catch (Exception Ex)
            {
                SqlConnection.Close();
                var descrip = Ex.Message;
                // Any failure, even one after a row was read, discards the partial result and
                // returns null.
                objEmisor = null;
            }
            return objEmisor;
        }
    }
}
