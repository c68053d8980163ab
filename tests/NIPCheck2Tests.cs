using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infra.Internet;
using Xunit;
using Status = Infra.Internet.NIPCheckEventArgs.NIPStatus;

namespace Infra.Tests
{
    /// <summary>
    /// Tests NIPCheck2 against the registry that Ustawienia starts, each case through Sprawdz.
    /// Expected statuses follow the registry's firm data. A malformed number gives BLEDNY, and a
    /// null number or an unreachable server gives BLADSIECI, the last two without NIPCheckReady.
    /// </summary>
    public class NIPCheck2Tests
    {
        public NIPCheck2Tests()
        {
            Ustawienia.UruchomRejestr();
        }

        /// <summary>
        /// Checks one number as a calling program does; tells whether NIPCheckReady followed.
        /// </summary>
        private static NIPCheckEventArgs Sprawdz(string nip, out bool gotowy)
        {
            using (NIPCheck2 sprawdzanie = new NIPCheck2(new Control()))
            {
                NIPCheckEventArgs wynik = null;
                ManualResetEventSlim sprawdzony = new ManualResetEventSlim();
                ManualResetEventSlim zakonczony = new ManualResetEventSlim();
                sprawdzanie.NIPChecked += (s, e) => { wynik = e; sprawdzony.Set(); };
                sprawdzanie.NIPCheckReady += (s, e) => zakonczony.Set();

                // Off the test's synchronization context, which no message loop pumps here.
                Task.Run(() => sprawdzanie.CheckNIP(nip)).Wait();

                // The status must arrive within ten seconds, while NIPCheckReady gets one more
                // second; its absence is a result here, not a failure.
                Assert.True(sprawdzony.Wait(10000));
                gotowy = zakonczony.Wait(1000);
                return wynik;
            }
        }

        [Fact]
        public void CzynnyPodatnikJestAktywny()
        {
            // The dashes are removed before the check, as the expected NIP shows.
            NIPCheckEventArgs wynik = Sprawdz("526-000-10-16", out bool gotowy);

            Assert.Equal(Status.AKTYWNY, wynik.Status);
            Assert.Equal("5260001016", wynik.NIP);
            Assert.True(gotowy);
        }

        [Theory]
        [InlineData("7010002004", Status.ZWOLNIONY, true)]
        [InlineData("9510003002", Status.NIEAKTYWNY, true)]
        [InlineData("1130004008", Status.NIEAKTYWNY, true)]
        [InlineData("123", Status.BLEDNY, true)]
        [InlineData(null, Status.BLADSIECI, false)]
        public void StatusZRejestru(string nip, Status oczekiwany, bool oczekiwanyGotowy)
        {
            NIPCheckEventArgs wynik = Sprawdz(nip, out bool gotowy);

            Assert.Equal(oczekiwany, wynik.Status);
            Assert.Equal(oczekiwanyGotowy, gotowy);
        }

        [Fact]
        public void BrakSerweraToBladSieci()
        {
            // The check runs in another AppDomain, so its status and flag come back as one string
            // stored in that domain's data.
            object wynik = Ustawienia.BezSerwera(() =>
                AppDomain.CurrentDomain.SetData("wynik", Sprawdz("5260001016", out bool gotowy).Status + " " + gotowy));

            Assert.Equal("BLADSIECI False", wynik);
        }
    }
}
