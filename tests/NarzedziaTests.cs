using System;
using System.Data;
using Xunit;

namespace Infra.Tests
{
    /// <summary>
    /// Shows that KopiujWiersz copies the values of the columns that both rows share by name,
    /// carries a null over, and leaves columns that only the target has as they were.
    /// </summary>
    public class NarzedziaTests
    {
        [Fact]
        public void KopiujWierszKopiujeKolumnyOTejSamejNazwie()
        {
            DataTable zrodlo = new DataTable();
            zrodlo.Columns.Add("Nazwa");
            zrodlo.Columns.Add("Miasto");
            zrodlo.Columns.Add("TylkoZrodlo");
            DataTable cel = new DataTable();
            cel.Columns.Add("Nazwa");
            cel.Columns.Add("Miasto");
            cel.Columns.Add("TylkoCel");
            // Passing null leaves Miasto at DBNull, which the copy must carry over the target's
            // "Gdansk".
            DataRow z = zrodlo.Rows.Add("Firma", null, "x");
            DataRow c = cel.Rows.Add("Stara", "Gdansk", "zostaje");

            Bazy.Narzedzia.Narzedzia.KopiujWiersz(z, c);

            Assert.Equal("Firma", c["Nazwa"]);
            Assert.Equal(DBNull.Value, c["Miasto"]);
            Assert.Equal("zostaje", c["TylkoCel"]);
        }
    }
}
