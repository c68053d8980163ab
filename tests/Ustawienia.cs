using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infra.Tests
{
    /// <summary>
    /// Starts the registry stand-in at the address of Tests.dll.config, once, and runs a test
    /// against an address where nothing listens.
    /// </summary>
    internal static class Ustawienia
    {
        static Ustawienia()
        {
            int port = new Uri(ConfigurationManager.AppSettings["ServiceBaseUrl"]).Port;
            new Thread(() => Rejestr.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
            for (int proba = 0; ; proba++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException) when (proba < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Runs the static constructor, which starts the stand-in.
        /// </summary>
        public static void UruchomRejestr()
        {
        }

        /// <summary>
        /// Runs the test in an AppDomain whose App.config points both settings at an address
        /// where nothing listens, and returns what the test stored in its domain as "wynik".
        /// </summary>
        public static object BezSerwera(CrossAppDomainDelegate test)
        {
            TcpListener wolny = new TcpListener(IPAddress.Loopback, 0);
            wolny.Start();
            string adres = "http://127.0.0.1:" + ((IPEndPoint)wolny.LocalEndpoint).Port;
            wolny.Stop();
            string plik = Path.GetTempFileName();
            File.WriteAllText(plik, "<configuration><appSettings><add key=\"NIPRegistryUrl\" value=\"" + adres
                + "\" /><add key=\"ServiceBaseUrl\" value=\"" + adres + "\" /></appSettings></configuration>");
            AppDomain domena = AppDomain.CreateDomain("BezSerwera", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = plik });
            try
            {
                domena.DoCallBack(test);
                return domena.GetData("wynik");
            }
            finally
            {
                AppDomain.Unload(domena);
                File.Delete(plik);
            }
        }
    }
}
