/*
 * Tests TKurs against a live database. Each test instance registers JPY with a factor of 100 and
 * saves a 9:00 and a 15:30 rate under a fresh bank name. By the expectations, a bare date gives
 * the day's last rate, 12:00 gives the 9:00 rate, and a day with no rate throws. A row altered
 * directly in SQL fails with "Bad hash".
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Infra.Bazy;
using Infra.Typy;
using Xunit;

namespace Infra.Tests
{
    /// <summary>
    /// Runs on the README's MariaDB database, or on the one named by INFRA_BD; each test takes a
    /// bank of its own.
    /// </summary>
    public class TKursTests
    {
        private readonly DostepBd baza = new DostepBd(Environment.GetEnvironmentVariable("INFRA_BD")
            ?? "Server=127.0.0.1;Database=infra;User ID=infra;Password=infra");
        /// <summary>
        /// Twelve hex digits of a new GUID make the bank unique, and xUnit builds a new instance
        /// for each test, so each test sees only its own rates.
        /// </summary>
        private readonly string bank = "Bank" + Guid.NewGuid().ToString("N").Substring(0, 12);
        private readonly DateTime dzien = new DateTime(2026, 12, 1);

        public TKursTests()
        {
            // Unlike insert, replace into does not fail when a row with the same unique key
            // exists, so this can run before every test.
            baza.PolBezW("replace into Waluty values(@0, @1)", "JPY", DbType.AnsiStringFixedLength, 3, 100, DbType.Int32, 4);
            new TKurs(dzien.AddHours(9), bank, "K", "JPY", 2.5m).Zapisz(baza);
            new TKurs(dzien.AddHours(15.5), bank, "K", "JPY", 2.6123m).Zapisz(baza);
        }

        [Fact]
        public void PobierzKursZDataBezGodzinyDajeOstatniKursDnia()
        {
            TKurs kurs = TKurs.PobierzKurs(bank, "K", "JPY", dzien, baza);

            Assert.Equal(2.6123m, kurs.Wartosc);
            Assert.Equal(dzien.AddHours(15.5), kurs.Data);
            Assert.Equal(100, kurs.Przelicznik);
        }

        [Fact]
        public void PobierzKursZGodzinaZmienionyIBrakujacy()
        {
            Assert.Equal(2.5m, TKurs.PobierzKurs(bank, "K", "JPY", dzien.AddHours(12), baza).Wartosc);

            Assert.ThrowsAny<Exception>(() => TKurs.PobierzKurs(bank, "K", "JPY", dzien.AddDays(-1), baza));

            // The rate is changed in SQL, bypassing Zapisz; the next lookup must throw with "Bad
            // hash".
            baza.PolBezW("update Kursy set Wartosc=3 where Bank=@0", bank, DbType.AnsiString, bank.Length);
            Assert.Equal("Bad hash", Assert.ThrowsAny<Exception>(() => TKurs.PobierzKurs(bank, "K", "JPY", dzien, baza)).Message);
        }

        [Fact]
        public void KursZapisanyWInnejKulturze()
        {
            CultureInfo kultura = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
                // Saved under pl-PL, where the decimal separator is a comma, and read under en-US,
                // where it is a dot; the equal value shows the rate survives the change of
                // culture.
                new TKurs(dzien.AddHours(10), bank, "S", "JPY", 12.5m).Zapisz(baza);
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal(12.5m, TKurs.PobierzKurs(bank, "S", "JPY", dzien, baza).Wartosc);
            }
            finally
            {
                CultureInfo.CurrentCulture = kultura;
            }
        }

        [Fact]
        public void ListyBankowWalutIKursow()
        {
            baza.PolBezW("insert into Banki values(@0)", bank, DbType.AnsiString, bank.Length);

            Assert.Contains(bank, TKurs.DajBanki(baza).Tables["Banki"].Rows.Cast<DataRow>().Select(r => r["Bank"]));
            Assert.Contains("JPY", TKurs.DajWaluty(baza).Tables["Waluty"].Rows.Cast<DataRow>().Select(r => r["Waluta"]));
            Assert.Equal("JPY", Assert.Single(TKurs.DajWalutyDlaBanku(bank, baza).Tables["Waluty"].Rows.Cast<DataRow>())["Waluta"]);
            // Only the constructor's two K rates belong to this bank here, since the S rate is
            // written only in the culture test.
            Assert.Equal(2, TKurs.DajKursy(baza).Rows.Cast<DataRow>().Count(r => (string)r["Bank"] == bank));
        }
    }
}
