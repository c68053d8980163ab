/*
 * Declares a disposable contract pairing a settable file name with a method returning a stream.
 */
using System;
using System.IO;

namespace Infra.Bezpieczenstwo
{
    public interface IZdalnyStrumienPliku : IDisposable
    {
        String NazwaPliku { get; set; }

        Stream OtworzStrumien();
    }
}
