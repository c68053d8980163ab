using System;
using Ixviria.WebAPI;
using Ixviria.WebAPI.Model;
using Xunit;

namespace Infra.Tests
{
    /// <summary>
    /// Tests SvcBIR.AsyncWyszukajPodmiot against the registry that Ustawienia starts. Searching by
    /// NIP, REGON or KRS finds exactly one firm and maps its fields into the result. The result is
    /// null when no number is given or nothing listens.
    /// </summary>
    public class SvcBIRTests
    {
        public SvcBIRTests()
        {
            Ustawienia.UruchomRejestr();
        }

        [Fact]
        public void WyszukujePodmiotPoNip()
        {
            SvcBIRResult[] wynik = SvcBIR.AsyncWyszukajPodmiot("5260001016", null, null).Result;

            SvcBIRResult firma = Assert.Single(wynik);
            Assert.Equal("5260001016", firma.Nip);
            Assert.Equal("140000017", firma.Regon);
            Assert.Equal("PRZYKLADOWA HURTOWNIA", firma.NazwaSkrocona);
            Assert.Equal("", firma.AdresEmail);
        }

        [Theory]
        [InlineData("", "012345675", "", "7010002004")]
        [InlineData("", "", "0000300003", "9510003002")]
        public void WyszukujePodmiotPoRegonIKrs(string nip, string regon, string krs, string oczekiwanyNip)
        {
            SvcBIRResult[] wynik = SvcBIR.AsyncWyszukajPodmiot(nip, regon, krs).Result;

            Assert.Equal(oczekiwanyNip, Assert.Single(wynik).Nip);
        }

        [Fact]
        public void BezNumerowIBezSerweraZwracaNull()
        {
            Assert.Null(SvcBIR.AsyncWyszukajPodmiot("", "", "").Result);

            // BezSerwera runs the call in another AppDomain whose settings point at a free port,
            // so the length, or "null", comes back as a string through that domain's data.
            Assert.Equal("null", Ustawienia.BezSerwera(() =>
                AppDomain.CurrentDomain.SetData("wynik", SvcBIR.AsyncWyszukajPodmiot("5260001016", "", "").Result?.Length.ToString() ?? "null")));
        }
    }
}
