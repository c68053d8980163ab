using System;

namespace Infra.Konwersje
{
    public static class Strings
    {
        /// <summary>
        /// Pads the text at its end with zeros up to dlugosc characters.
        /// </summary>
        public static String DopZeramiKoniec(String tekst, int dlugosc)
        {
            return tekst.PadRight(dlugosc, '0');
        }
    }
}
