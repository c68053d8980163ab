// Stand-in of the package AspNetCore.Http.Extensions, which no registry serves: reads the content
// as JSON through Newtonsoft.Json.
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace AspNetCore.Http.Extensions
{
    public static class HttpContentExtensions
    {
        public static async Task<T> ReadAsJsonAsync<T>(this HttpContent content, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject<T>(await content.ReadAsStringAsync(), settings);
        }
    }
}
