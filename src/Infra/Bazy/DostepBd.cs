/*
 * Opens a new MariaDB connection for each call, builds the command and its parameters through
 * Polecenie, runs it, and closes the connection when the call ends. The DataSet queries leave
 * opening the connection to the data adapter.
 */
using System;
using System.Data;
using MySqlConnector;

namespace Infra.Bazy
{
    /// <summary>
    /// Runs SQL on MariaDB. Parameters are named @0, @1, ... and passed as (value, DbType, size)
    /// triples in that order.
    /// </summary>
    public class DostepBd
    {
        private readonly String polaczenie;

        public DostepBd(String polaczenie)
        {
            this.polaczenie = polaczenie;
        }

        private MySqlCommand Polecenie(MySqlConnection con, String sql, object[] param)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            // Only whole triples count, so a trailing partial triple is ignored; for example,
            // seven values make two parameters, @0 and @1.
            for (int i = 0; i < param.Length / 3; i++)
            {
                // A null value is sent as DBNull.Value so the column gets SQL NULL; the second and
                // third entries must be a DbType and an int, or the casts throw.
                cmd.Parameters.Add(new MySqlParameter("@" + i, param[3 * i] ?? DBNull.Value)
                {
                    DbType = (DbType)param[3 * i + 1],
                    Size = (int)param[3 * i + 2]
                });
            }
            return cmd;
        }

        public int PolBezW(String sql, params object[] param)
        {
            using (MySqlConnection con = new MySqlConnection(polaczenie))
            {
                con.Open();
                return Polecenie(con, sql, param).ExecuteNonQuery();
            }
        }

        public int PolDajInt(String sql, params object[] param)
        {
            using (MySqlConnection con = new MySqlConnection(polaczenie))
            {
                con.Open();
                return Convert.ToInt32(Polecenie(con, sql, param).ExecuteScalar());
            }
        }

        public DataSet PolDajDS_DA(String sql, String tabela, params object[] param)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection con = new MySqlConnection(polaczenie))
            {
                // Fill opens the closed connection itself and closes it again, so no Open is
                // needed; the filled table gets the name tabela.
                new MySqlDataAdapter(Polecenie(con, sql, param)).Fill(ds, tabela);
            }
            return ds;
        }

        public DataTable PolDajDT_DA(String sql, String tabela, params object[] param)
        {
            return PolDajDS_DA(sql, tabela, param).Tables[tabela];
        }

        public DataTable PolDajDT_DA(String sql)
        {
            return PolDajDT_DA(sql, "Table");
        }
    }
}
