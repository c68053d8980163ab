/*
 * Declares the operations of a rate service: checksum check, full and missing-data recovery (each
 * also in three named variants), an immediate check, action and error lists, and reset.
 */
using System;
using System.Collections.Generic;

namespace Infra.Typy
{
    public interface IWalutownik
    {
        void CheckCheckSum();
        void PelenOdzysk();
        void PelenOdzyskNBP();
        void PelenOdzyskPKOBP();
        void PelenOdzyskPEKAOSA();
        void BrakujacyOdzysk();
        void BrakujacyOdzyskNBP();
        void BrakujacyOdzyskPKOBP();
        void BrakujacyOdzyskPEKAOSA();
        void CheckNow();
        List<String[]> GetAkcje();
        List<String[]> GetBledy();
        void ResetDataBase();
    }
}
