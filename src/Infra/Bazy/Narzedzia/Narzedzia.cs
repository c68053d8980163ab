/*
 * Copies values from one DataRow into another, matching columns by name, so the two rows may come
 * from tables with different schemas.
 */
using System;
using System.Data;

namespace Infra.Bazy.Narzedzia
{
    public static class Narzedzia
    {
        public static void KopiujWiersz(System.Data.DataRow zrodlo, System.Data.DataRow cel)
        {
            System.Data.DataTable ztabela = zrodlo.Table;
            System.Data.DataTable dtabela = cel.Table;

            foreach (DataColumn zdc in ztabela.Columns)
            {
                // Source columns with no same-named target column are skipped, and columns only
                // the target has keep their values.
                DataColumn ddc = dtabela.Columns[zdc.ColumnName];
                if (ddc != null)
                {
                    if (zrodlo.IsNull(zdc))
                        cel[ddc] = DBNull.Value;
                    else
                        cel[ddc] = zrodlo[zdc];
                }
            }
        }
    }
}
