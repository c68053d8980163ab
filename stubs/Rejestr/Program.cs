// Stand-in of the public VAT-payer registry and of the company-register web API, on 127.0.0.1 at
// the port given on the command line, answering from the made-up firms of firmy.json.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Rejestr
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            JArray firmy = JArray.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "firmy.json")));
            HttpListener serwer = new HttpListener();
            serwer.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            serwer.Start();
            Console.WriteLine("Rejestr: http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext kontekst = serwer.GetContext();
                HttpListenerResponse odpowiedz = kontekst.Response;
                JToken wynik = Odpowiedz(firmy, kontekst.Request, odpowiedz);
                byte[] tresc = Encoding.UTF8.GetBytes(wynik.ToString());
                odpowiedz.ContentType = "application/json; charset=utf-8";
                odpowiedz.OutputStream.Write(tresc, 0, tresc.Length);
                odpowiedz.Close();
            }
        }

        private static JToken Odpowiedz(JArray firmy, HttpListenerRequest zadanie, HttpListenerResponse odpowiedz)
        {
            string sciezka = zadanie.Url.AbsolutePath;
            if (sciezka.StartsWith("/api/search/nip/"))
            {
                string nip = sciezka.Substring("/api/search/nip/".Length);
                if (!PoprawnyNip(nip))
                {
                    odpowiedz.StatusCode = 400;
                    return new JObject { ["message"] = "Nieprawidlowy NIP" };
                }
                JToken firma = firmy.FirstOrDefault(f => (string)f["Nip"] == nip);
                // The subject here holds only nip and statusVat, and the result holds only
                // subject; the public White List API's subject also carries name, REGON and other
                // fields, and its result adds requestId and requestDateTime.
                JToken podmiot = firma == null ? JValue.CreateNull() : (JToken)new JObject { ["nip"] = nip, ["statusVat"] = firma["StatusVat"] };
                return new JObject { ["result"] = new JObject { ["subject"] = podmiot } };
            }
            if (sciezka == "/api/SvcBIR/WyszukajPodmiot")
            {
                string[] pola = { "Nip", "Regon", "Krs" };
                string[] numery = pola.Select(p => zadanie.QueryString[p.ToLowerInvariant()] ?? "").ToArray();
                if (numery.All(n => n == ""))
                {
                    odpowiedz.StatusCode = 400;
                    return new JObject { ["message"] = "Brak numeru" };
                }
                JArray znalezione = new JArray();
                foreach (JObject firma in firmy.Where(f => Enumerable.Range(0, 3).All(i => numery[i] == "" || (string)f[pola[i]] == numery[i])))
                {
                    JObject kopia = (JObject)firma.DeepClone();
                    kopia.Remove("StatusVat");
                    znalezione.Add(kopia);
                }
                return znalezione;
            }
            odpowiedz.StatusCode = 404;
            return new JObject { ["message"] = "Nie znaleziono" };
        }

        /// <summary>
        /// Ten digits whose last one is the weighted sum of the others modulo 11.
        /// </summary>
        private static bool PoprawnyNip(string nip)
        {
            int[] wagi = { 6, 5, 7, 2, 3, 4, 5, 6, 7 };
            if (nip.Length != 10 || !nip.All(char.IsDigit))
                return false;
            int suma = Enumerable.Range(0, 9).Sum(i => (nip[i] - '0') * wagi[i]);
            return suma % 11 == nip[9] - '0';
        }
    }
}
