/*
 * Runs each library job once from the five command-line arguments, read by position: copies a row
 * between two tables with the same columns, then checks the tax number and waits for NIPChecked.
 * It then looks firms up through SvcBIR and writes and reads back a rate in the database named by
 * the Baza setting. Last, it shows the PDF viewer on a form and previews and prints the text
 * through IPSForm, printing each result to the console.
 */
using System;
using System.Configuration;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Formy;
using Infra.Formy.InfraPDFViewer;
using Infra.Internet;
using Infra.Typy;
using Ixviria.WebAPI;
using Ixviria.WebAPI.Model;

namespace Przyklad
{
    /// <summary>
    /// Calls each job of the library once: Przyklad.exe NIP BANK WALUTA KURS TEKST
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string nip = args[0], bank = args[1], waluta = args[2], tekst = args[4];
            // The rate is parsed with the invariant culture, so it must be written with a dot, as
            // in 4.25, whatever the machine's locale.
            decimal wartosc = decimal.Parse(args[3], System.Globalization.CultureInfo.InvariantCulture);

            DataTable zrodlo = new DataTable();
            zrodlo.Columns.Add("Nip");
            zrodlo.Columns.Add("Tekst");
            // Clone copies the column schema without rows, so the empty row added next has Nip and
            // Tekst columns for the copy to fill.
            DataTable cel = zrodlo.Clone();
            cel.Rows.Add();
            Infra.Bazy.Narzedzia.Narzedzia.KopiujWiersz(zrodlo.Rows.Add(nip, tekst), cel.Rows[0]);
            Console.WriteLine("KopiujWiersz: " + cel.Rows[0]["Nip"] + ", " + cel.Rows[0]["Tekst"]);

            ManualResetEventSlim sprawdzony = new ManualResetEventSlim();
            NIPCheck2 sprawdzanie = new NIPCheck2(null);
            sprawdzanie.NIPChecked += (s, e) =>
            {
                Console.WriteLine("NIPCheck2: " + e.NIP + " " + e.Status);
                sprawdzony.Set();
            };
            sprawdzanie.CheckNIP(nip);
            // Blocks until the NIPChecked handler has printed the status and set the event.
            sprawdzony.Wait();

            SvcBIRResult[] podmioty = SvcBIR.AsyncWyszukajPodmiot(NIPCheck2.NipTrim(nip), "", "").Result;
            Console.WriteLine("SvcBIR: " + (podmioty == null ? "null" : podmioty.Length + " podmiot(y)"));
            // The tests show a null result when no number is given or no server answers; it
            // becomes an empty array so the loop prints nothing.
            foreach (SvcBIRResult podmiot in podmioty ?? new SvcBIRResult[0])
                Console.WriteLine("   " + podmiot.Nazwa + ", " + podmiot.Miejscowosc + ", REGON " + podmiot.Regon);

            DostepBd baza = new DostepBd(ConfigurationManager.AppSettings["Baza"]);
            new TKurs(DateTime.Now, bank, "K", waluta, wartosc).Zapisz(baza);
            // The tests show that a date with no time of day gives that day's latest rate, which
            // here is the one just written.
            TKurs kurs = TKurs.PobierzKurs(bank, "K", waluta, DateTime.Today, baza);
            Console.WriteLine("TKurs: " + kurs.Data + " " + kurs.Bank + " " + kurs.Waluta + " " + kurs.Wartosc + " / " + kurs.Przelicznik);
            Console.WriteLine("banki: " + TKurs.DajBanki(baza).Tables[0].Rows.Count + ", waluty: " + TKurs.DajWaluty(baza).Tables[0].Rows.Count
                + ", waluty banku: " + TKurs.DajWalutyDlaBanku(bank, baza).Tables[0].Rows.Count + ", kursy: " + TKurs.DajKursy(baza).Rows.Count);

            using (Form forma = new Form { Text = "Przyklad" })
            {
                forma.Controls.Add(new InfraPDFViewerControl { Dock = DockStyle.Fill });
                forma.Show();
                // Processes pending window messages so the form shown above is created and laid
                // out before the form jobs use it.
                Application.DoEvents();

                Console.WriteLine("IPSForm (stand-in of STERF32.DLL):");
                IPSForm formularz = new IPSForm("STERF32", "FORMULARZ");
                formularz.WyswietlFormularz("Podglad", tekst, forma);
                formularz.DrukujFormularz("Wydruk", tekst + " (kopia)", forma);

                Console.WriteLine("InfraPDFViewerControl: pokazany na formie " + forma.Controls[0].Visible);
            }
        }
    }
}
