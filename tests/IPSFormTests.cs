/*
 * Tests IPSForm through the file named by STERF32_WYJSCIE, where each preview or print adds a line
 * of the form KIND|form|title|text; Ostatni reads the latest line. Each test instance gets its own
 * temp file and form, and Dispose removes both.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Formy;
using Xunit;

namespace Infra.Tests
{
    /// <summary>
    /// The stand-in of STERF32.DLL writes each preview and print to the file named by
    /// STERF32_WYJSCIE.
    /// </summary>
    public class IPSFormTests : IDisposable
    {
        private readonly string wyjscie = Path.GetTempFileName();
        private readonly Form forma = new Form();

        public IPSFormTests()
        {
            Environment.SetEnvironmentVariable("STERF32_WYJSCIE", wyjscie);
        }

        public void Dispose()
        {
            forma.Dispose();
            File.Delete(wyjscie);
        }

        private string Ostatni()
        {
            return File.ReadLines(wyjscie).Last();
        }

        [Fact]
        public void DrukujeFormularzZTekstem()
        {
            IPSForm formularz = new IPSForm("serwer", "PIT-11");

            // Texts of many lengths: each must reach the print ended where it ends.
            for (int i = 0; i < 300; i++)
            {
                // The length is i*7 % 61, so 0 to 60 letters, followed by i itself; for example,
                // i=9 gives 63 % 61 = 2 letters 'j', so the text is "jj9".
                string tekst = new string((char)('a' + i % 26), i * 7 % 61) + i;
                formularz.DrukujFormularz("Wydruk" + i, tekst, forma);
                Assert.Equal("WYDRUK|PIT-11|Wydruk" + i + "|" + tekst, Ostatni());
            }
        }

        [Fact]
        public void PodgladBezTekstuINowyFormularz()
        {
            IPSForm pierwszy = new IPSForm("serwer", "VAT-7");
            pierwszy.WyswietlFormularz("Podglad", "kwota 100", forma);
            // With no text given, the preview repeats the text of the previous call, as the
            // expected line shows.
            pierwszy.WyswietlFormularz("Ponownie", forma);
            Assert.Equal("PODGLAD|VAT-7|Ponownie|kwota 100", Ostatni());

            // Only creating this second object changes what the first one prints: form PIT-4 and
            // an empty text, so the form and text are held outside the instance.
            new IPSForm("serwer", "PIT-4");
            pierwszy.DrukujFormularz("Stary", forma);
            Assert.Equal("WYDRUK|PIT-4|Stary|", Ostatni());
        }
    }
}
