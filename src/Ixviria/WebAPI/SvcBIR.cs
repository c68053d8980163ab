/*
 * Calls a lookup endpoint on the configured service base URL with three identifiers and returns
 * the parsed result array. Each call builds its own HttpClient through GetHttpClient, which asks
 * for JSON and gzip or deflate encoding, then cancels and disposes it in finally. A non-success
 * status or any exception inside the try yields null, so callers must check for null.
 */
using AspNetCore.Http.Extensions;
using Ixviria.WebAPI.Model;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Ixviria.WebAPI
{
    public class SvcBIR
    {
        private static Uri HTTPWebApiBaseAddress
        {
            get
            {
                return new Uri(Common.ServiceBaseUrl);
            }
        }

        private static HttpClient GetHttpClient()
        {
            //Warning: Use AutomaticDecompression to hint the httpclient to handle decompressing compressed responses from the webapp.
            var webRequestHandler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate };

            var httpClient = new HttpClient(webRequestHandler);
            httpClient.BaseAddress = HTTPWebApiBaseAddress;
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The encodings offered here match the handler's decompression flags, so the body is
            // already decoded before it is read as JSON.
            httpClient.DefaultRequestHeaders.AcceptEncoding.Clear();
            httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
            httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));

            return httpClient;
        }

        public static async Task<SvcBIRResult[]> AsyncWyszukajPodmiot(string nip, string regon, string krs)
        {
            var httpClient = GetHttpClient();
            try
            {
                // Each value is escaped and null becomes empty, so all three parameters are always
                // sent; for example, nip null, regon "123" and krs null give
                // "?nip=&regon=123&krs=".
                var apiUrl = "/api/SvcBIR/WyszukajPodmiot?nip=" + Uri.EscapeDataString(nip ?? "") + "&regon=" + Uri.EscapeDataString(regon ?? "") + "&krs=" + Uri.EscapeDataString(krs ?? "");
                var httpResponse = await httpClient.GetAsync(apiUrl).ConfigureAwait(false);
                if (httpResponse.IsSuccessStatusCode)
                {
                    return await httpResponse.Content.ReadAsJsonAsync<SvcBIRResult[]>(null).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every path out of the try, releasing the client and its handler on each
                // call.
                httpClient.CancelPendingRequests();
                httpClient.Dispose();
            }
            // Reached after a non-success status or a swallowed exception.
            return null;
        }

    }
}
