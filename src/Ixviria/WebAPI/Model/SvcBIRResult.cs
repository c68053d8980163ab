/*
 * Holds one entity record returned by the lookup endpoint as a flat set of string properties;
 * SvcBIR deserializes the response body into an array of these. Every property starts as an empty
 * string, so a field the JSON leaves out reads as "" rather than null.
 */
namespace Ixviria.WebAPI.Model
{
    /// <summary>
    /// No property is parsed or typed, so values keep whatever text form the server sends and
    /// callers convert them as needed.
    /// </summary>
    public class SvcBIRResult
    {
        public string Regon { get; set; } = "";

        public string Nip { get; set; } = "";

        public string Krs { get; set; } = "";

        /// <summary>
        /// Kept as raw text like every other field here, with no check on its content.
        /// </summary>
        public string StatusNip { get; set; } = "";

        public string Nazwa { get; set; } = "";

        public string NazwaSkrocona { get; set; } = "";

        public string Wojewodztwo { get; set; } = "";

        public string WojewodztwoSymbol { get; set; } = "";

        public string Powiat { get; set; } = "";

        public string PowiatSymbol { get; set; } = "";

        public string Gmina { get; set; } = "";

        public string GminaSymbol { get; set; } = "";

        public string Miejscowosc { get; set; } = "";

        public string MiejscowoscSymbol { get; set; } = "";

        public string MiejscowoscPoczty { get; set; } = "";

        public string MiejscowoscPocztySymbol { get; set; } = "";

        public string KodPocztowy { get; set; } = "";

        public string Ulica { get; set; } = "";

        public string UlicaSymbol { get; set; } = "";

        public string NrNieruchomosci { get; set; } = "";

        public string NrLokalu { get; set; } = "";

        public string Kraj { get; set; } = "";

        public string KrajSymbol { get; set; } = "";

        public string AdresEmail { get; set; } = "";

        public string AdresStronyInternetowej { get; set; } = "";

        public string NumerTelefonu { get; set; } = "";

        public string NumerFaksu { get; set; } = "";

        public string Typ { get; set; } = "";

        /// <summary>
        /// An identifier kept as a string, so leading zeros or non-numeric text from the server
        /// survive unchanged.
        /// </summary>
        public string SilosID { get; set; } = "";

        public string NumerWRejestrze { get; set; } = "";

        /// <summary>
        /// The four date fields are plain strings and are not parsed, so their format is whatever
        /// the server returns, and they stay "" when absent from the JSON.
        /// </summary>
        public string DataZawieszeniaDzialalnosci { get; set; } = "";

        public string DataWznowieniaDzialalnosci { get; set; } = "";

        public string DataZakonczeniaDzialalnosci { get; set; } = "";

        public string DataSkresleniaZRegon { get; set; } = "";
    }
}
