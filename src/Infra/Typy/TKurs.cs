/*
 * Models one exchange rate (date, bank, type, currency, value, multiplier) plus an MD5 hash of its
 * fields. The full constructors and every setter except Przelicznik recompute that hash. Zapisz
 * inserts the rate with its hash into Kursy. PobierzKurs reads back the latest matching row,
 * rebuilds the object and rejects it when the stored hash differs. The remaining static methods
 * return bank and currency lists through the same database accessor.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using Infra.Bazy;
using Infra.Kryptografia;
using Infra.Konwersje;

namespace Infra.Typy
{
    [Serializable()]
    public class TKurs
    {
        private DateTime data;
        private int przelicznik;
        private String bank;
        private String typ;
        private String waluta;
        private decimal wartosc;
        private byte[] hash;

        /// <summary>
        /// One shared hasher for all instances, created once by the static constructor before any
        /// TKurs is built.
        /// </summary>
        static MD5Crypto md5;

        static TKurs()
        {
            md5 = new MD5Crypto();
        }

        public TKurs()
        {
        }

        public TKurs(DateTime data, String bank, String typ, String waluta, decimal wartosc, int przelicznik)
        {
            this.data = data;
            this.bank = bank;
            this.typ = typ;
            this.waluta = waluta;
            this.wartosc = wartosc;
            this.przelicznik = przelicznik;

            hash = GetHash();
        }

        public TKurs(DateTime data, String bank, String typ, String waluta, decimal wartosc)
        {
            this.data = data;
            this.bank = bank;
            this.typ = typ;
            this.waluta = waluta;
            this.wartosc = wartosc;
            // Multiplier defaults to 0 here; PobierzKurs uses the six-argument form so the value
            // from Waluty is kept.
            przelicznik = 0;

            hash = GetHash();
        }

        private byte[] GetHash()
        {
            // Przelicznik is not part of the hash, so changing it never invalidates a stored rate.
            // Invariant text with the four decimals that Kursy keeps, so a rate reads back the same
            // on any machine.
            String forHash = data.ToString(CultureInfo.InvariantCulture) + bank + typ + waluta + Infra.Konwersje.Strings.DopZeramiKoniec(wartosc.ToString("F4", CultureInfo.InvariantCulture), 6);
            // UTF-16 bytes, two per character; TestHash rebuilds the string the same way, so both
            // sides must stay identical for a match.
            byte[] concated = System.Text.Encoding.Unicode.GetBytes(forHash);

            return md5.GetHash(concated);
        }

        /// <summary>
        /// Recomputes the hash from the current fields and compares it byte by byte; a null or
        /// different-length input returns false at once.
        /// </summary>
        public bool TestHash(byte[] hash)
        {
            byte[] actual = GetHash();

            if (hash == null || actual.Length != hash.Length)
                return false;

            for (int i = 0; i < actual.Length; i++)
            {
                if (actual[i] != hash[i])
                    return false;
            }

            return true;
        }

        public DateTime Data
        {
            get { return data; }
            set 
            {
                data = value;
                hash = GetHash();
            }
        }

        public String Bank
        {
            get { return bank; }
            set 
            {
                bank = value;
                hash = GetHash();
            }
        }

        public String Typ
        {
            get { return typ; }
            set 
            {
                typ = value;
                hash = GetHash();
            }
        }

        public int Przelicznik
        {
            get { return przelicznik; }
            // No recompute here, which agrees with the multiplier being left out of the hash.
            set { przelicznik = value; }
        }

        public String Waluta
        {
            get { return waluta; }
            set 
            {
                waluta = value;
                hash = GetHash();
            }
        }

        public decimal Wartosc
        {
            get { return wartosc; }
            set 
            {
                wartosc = value;
                hash = GetHash();
            }
        }

        public void Zapisz(DostepBd baza)
        {
            // Arguments come as value, type, size triples in the table's column order, since the
            // insert names no columns; bank must be non-null because its Length is read.
            baza.PolBezW("insert into Kursy values(@0, @1, @2, @3, @4, @5)",
                data, DbType.DateTime, 4,
                bank, DbType.AnsiString, bank.Length,
                typ, DbType.AnsiStringFixedLength, 1,
                waluta, DbType.AnsiStringFixedLength, 3,
                wartosc, DbType.Currency, 4,
                hash, DbType.Binary, hash.Length);
        }

        public static TKurs PobierzKurs(String bank, String typ, String waluta, DateTime data, DostepBd baza)
        {
            //jezeli poda date bez godziny, podpowiada się ostatni kurs w dniu
            DateTime d;
            // A time of exactly 00:00:00 is read as a bare date, e.g. midnight becomes 23:59:59 of
            // that day so every rate from the day counts.
            if (data.Hour == 0 && data.Minute == 0 && data.Second == 0)
                d = new DateTime(data.Year, data.Month, data.Day, 23, 59, 59);
            else
                d = data;

            // The multiplier comes from Waluty, not from the Kursy row.
            int przelicznik = baza.PolDajInt("select Przelicznik from Waluty where Waluta=@0",
                waluta, DbType.AnsiStringFixedLength, 3);

            // The subquery finds the greatest Data not after d for the same currency, type and
            // bank; several rows sharing that time all return, and only the first is used.
            DataTable kursTable = baza.PolDajDT_DA(
                @"select *
								from Kursy k1
								where k1.Waluta=@0 and 
								k1.Typ=@1 and
								k1.Bank=@2 and
								k1.Data=(select max(k2.Data) from Kursy k2 
								where k2.Waluta=k1.Waluta and
								k2.Typ=k1.Typ and
								k2.Bank=k1.Bank and
								k2.Data<=@3)",
                "Kurs", waluta, DbType.AnsiStringFixedLength, 3, typ, DbType.AnsiStringFixedLength, 1, bank, DbType.AnsiString, bank.Length,
                d, DbType.DateTime, 4);

            // When no rate exists at or before d the table is empty and Rows[0] throws.
            TKurs k = new TKurs(DateTime.Parse(kursTable.Rows[0]["Data"].ToString()),
                kursTable.Rows[0]["Bank"].ToString(), kursTable.Rows[0]["Typ"].ToString(), kursTable.Rows[0]["Waluta"].ToString(),
                decimal.Parse(kursTable.Rows[0]["Wartosc"].ToString()), przelicznik);

            // A stored row whose fields no longer match its hash is refused with an exception
            // instead of being returned.
            if (k.TestHash((byte[])kursTable.Rows[0]["Hash"]))
                return k;
            else
                throw new Exception("Bad hash");
        }

        public static DataSet DajBanki(DostepBd baza)
        {
            return baza.PolDajDS_DA("select * from Banki", "Banki");
        }

        public static DataSet DajWaluty(DostepBd baza)
        {
            return baza.PolDajDS_DA("select Waluta from Waluty", "Waluty");
        }

        public static DataSet DajWalutyDlaBanku(String bank, DostepBd baza)
        {
            // Lists each currency that has at least one stored rate from the given bank.
            return baza.PolDajDS_DA("select distinct(Waluta) from Kursy where bank=@0",
                "Waluty", bank, DbType.AnsiString, bank.Length);
        }

        public static DataTable DajKursy(DostepBd baza)
        {
            return baza.PolDajDT_DA("select * from Kursy");
        }
    }
}
