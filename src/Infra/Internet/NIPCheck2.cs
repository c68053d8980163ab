/*
 * Looks up a NIP in a registry web service asynchronously and reports the outcome through events.
 * CheckNIP strips the input to digits and calls StartRequest, which builds a GET URL and begins
 * the request. EndRequest parses the returned JSON subject and maps its VAT status string through
 * MapStatusVat. Results go out on NIPChecked, followed by NIPCheckReady on the success and
 * bad-request paths.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Infra.Internet
{
    public class NIPCheck2 : IDisposable
    {
        /// <summary>
        /// Set to SPRAWDZANIE when a request starts, GOTOWY after a completed lookup, and NIC on
        /// failure or Dispose.
        /// </summary>
        private Status status;
        /// <summary>
        /// Holds the digits from the latest CheckNIP call; StartRequest reads it, so calling
        /// StartRequest directly resends the last stored value.
        /// </summary>
        private string NIP = "";
        private bool disposed;

        public event ReadyEventHandler NIPCheckReady;
        public event CheckedEventHandler NIPChecked;

        public NIPCheck2(Control c)
        {
            status = Status.GOTOWY;
        }

        /// <summary>
        /// Keeps only characters that char.IsDigit accepts, in order: "PL 123-456-32-18" becomes
        /// "1234563218". A null argument throws, which CheckNIP catches.
        /// </summary>
        public static string NipTrim(string nip)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in nip)
            {
                if (char.IsDigit(ch))
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString();
        }

        public void CheckNIP(string nip)
        {
            try
            {
                NIP = NipTrim(nip);
                StartRequest();
            }
            catch
            {
                NIPChecked?.Invoke(this, new NIPCheckEventArgs(NIPCheckEventArgs.NIPStatus.BLADSIECI, nip ?? ""));
            }
        }

        public void StartRequest()
        {
            try
            {
                status = Status.SPRAWDZANIE;
                // The invariant culture keeps the date in the yyyy-MM-dd pattern whatever the
                // machine's regional settings.
                string today = DateTime.Today.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

                // Uses the NIPRegistryUrl app setting when present, else the built-in host.
                Uri uri = new Uri((ConfigurationManager.AppSettings["NIPRegistryUrl"] ?? "https://wl-api.mf.gov.pl") + "/api/search/nip/" + NIP + "?date=" + today);
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = "GET";
                request.Accept = "application/json";

                // Carries the sent digits with the request, so the callback reports them even if a
                // later call replaces NIP.
                var state = new RequestState { Request = request, Nip = NIP };
                // Returns at once; EndRequest runs later on a pool thread, so its events are not
                // raised on the UI thread.
                request.BeginGetResponse(EndRequest, state);
            }
            catch
            {
                status = Status.NIC;
                NIPChecked?.Invoke(this, new NIPCheckEventArgs(NIPCheckEventArgs.NIPStatus.BLADSIECI, NIP ?? ""));
            }
        }

        private void EndRequest(IAsyncResult result)
        {
            var state = result.AsyncState as RequestState;
            string nip = state?.Nip ?? NIP ?? "";

            try
            {
                var response = state.Request.EndGetResponse(result) as HttpWebResponse;

                string json;
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    json = reader.ReadToEnd();
                }

                var root = JObject.Parse(json);
                var subject = root["result"]?["subject"];

                // A missing or JSON-null subject is reported as NIEAKTYWNY.
                if (subject == null || subject.Type == JTokenType.Null)
                {
                    NIPChecked?.Invoke(this, new NIPCheckEventArgs(NIPCheckEventArgs.NIPStatus.NIEAKTYWNY, nip));
                    status = Status.GOTOWY;
                    NIPCheckReady?.Invoke(this, new EventArgs());
                    return;
                }

                string resNip = subject["nip"]?.ToString();
                if (string.IsNullOrEmpty(resNip))
                {
                    resNip = nip;
                }

                string statusVat = subject["statusVat"]?.ToString();
                if (string.IsNullOrWhiteSpace(statusVat))
                {
                    // compatibility fallback for other payload shapes
                    statusVat = subject["statusVAT"]?.ToString();
                }

                var vatStatus = MapStatusVat(statusVat);
                NIPChecked?.Invoke(this, new NIPCheckEventArgs(vatStatus, resNip));
                this.status = Status.GOTOWY;
                NIPCheckReady?.Invoke(this, new EventArgs());
            }
            catch (WebException ex)
            {
                status = Status.NIC;
                var httpResponse = ex.Response as HttpWebResponse;
                // A 400 reply closes the response, reports BLEDNY and still raises NIPCheckReady.
                if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.BadRequest)
                {
                    httpResponse.Close();
                    NIPChecked?.Invoke(this, new NIPCheckEventArgs(NIPCheckEventArgs.NIPStatus.BLEDNY, nip));
                    NIPCheckReady?.Invoke(this, new EventArgs());
                    return;
                }

                // Other web errors report BLADSIECI without raising NIPCheckReady.
                ex.Response?.Close();
                NIPChecked?.Invoke(this, new NIPCheckEventArgs(NIPCheckEventArgs.NIPStatus.BLADSIECI, nip));
            }
            catch
            {
                status = Status.NIC;
                NIPChecked?.Invoke(this, new NIPCheckEventArgs(NIPCheckEventArgs.NIPStatus.BLADSIECI, nip));
            }
        }

        /// <summary>
        /// Trims, then compares ignoring case: " czynny" gives AKTYWNY; any value starting with
        /// "Niezarejestrowany" gives NIEAKTYWNY; empty or unknown values give BLADSIECI.
        /// </summary>
        private NIPCheckEventArgs.NIPStatus MapStatusVat(string statusVat)
        {
            if (string.IsNullOrWhiteSpace(statusVat))
            {
                return NIPCheckEventArgs.NIPStatus.BLADSIECI;
            }

            string normalized = statusVat.Trim();

            if (normalized.Equals("Czynny", StringComparison.OrdinalIgnoreCase))
            {
                return NIPCheckEventArgs.NIPStatus.AKTYWNY;
            }

            if (normalized.Equals("Zwolniony", StringComparison.OrdinalIgnoreCase))
            {
                return NIPCheckEventArgs.NIPStatus.ZWOLNIONY;
            }

            if (normalized.StartsWith("Niezarejestrowany", StringComparison.OrdinalIgnoreCase))
            {
                return NIPCheckEventArgs.NIPStatus.NIEAKTYWNY;
            }

            return NIPCheckEventArgs.NIPStatus.BLADSIECI;
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            // Clearing both events means a response arriving later raises nothing; the flag makes
            // repeat calls return early.
            disposed = true;
            status = Status.NIC;
            NIP = "";
            NIPCheckReady = null;
            NIPChecked = null;
        }

        private enum Status
        {
            NIC,
            SPRAWDZANIE,
            GOTOWY,
            RESTART
        }

        private class RequestState
        {
            public HttpWebRequest Request { get; set; }
            public string Nip { get; set; }
        }
    }
}
