/*
 * Wraps a native forms library from STERF32.DLL. The constructor loads a server and creates one
 * form, and callers then fill that form with text and show or print it against a parent window's
 * handle. Every instance shares one static form handle, so constructing another IPSForm deletes
 * the current form and frees the server before loading them again. Each string is passed as a char
 * array with a NUL appended as its terminator.
 */
using System;
using System.Runtime.InteropServices;

namespace Infra.Formy
{
    public class IPSForm
    {
        /// <summary>
        /// Handle of the current form, shared by every instance; it stays 1 until the first
        /// CreateFormul result replaces it.
        /// </summary>
        private static int formul = 1;

        private IntPtr serwer;

        [DllImport("STERF32.DLL", CallingConvention = CallingConvention.StdCall)]
        public static extern int LoadSerwerFree(char[] path);

        [DllImport("STERF32.DLL", CallingConvention = CallingConvention.StdCall)]
        public static extern int CreateFormul(char[] symbol, char[] identyfikator, int param);

        [DllImport("STERF32.DLL", CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenWidokFormul(int formul, char[] opis, IntPtr parent, int param);

        [DllImport("STERF32.DLL", CallingConvention = CallingConvention.StdCall)]
        public static extern int PrintFormul(int formul, char[] opis, IntPtr parent, int param);

        [DllImport("STERF32.DLL", CallingConvention = CallingConvention.StdCall)]
        public static extern bool DeleteFormul2(int formul, int param);

        [DllImport("STERF32.DLL", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetTextFormul(int formul, char[] tx, bool formatuj, bool przelicz);

        [DllImport("STERF32.DLL", CallingConvention = CallingConvention.StdCall)]
        public static extern void FreeSerwer();

        /// <summary>
        /// Deletes the previous form and frees the server first, then loads the server from path
        /// and creates the form named by formularz, storing its handle in the shared field.
        /// </summary>
        public IPSForm(string path, string formularz)
        {
            UsunFormularz();
            UsunSerwer();
            serwer = (IntPtr)LoadSerwerFree((path + "\0").ToCharArray());
            formul = CreateFormul((formularz + "\0").ToCharArray(), "test\0".ToCharArray(), 0);
        }

        private void WypelnijFormularz(string param)
        {
            SetTextFormul(formul, (param + "\0").ToCharArray(), true, true);
        }

        public void WyswietlFormularz(string tytul, string parametry, System.Windows.Forms.Form frmWywolujaca)
        {
            WypelnijFormularz(parametry);
            OpenWidokFormul(formul, (tytul + "\0").ToCharArray(), frmWywolujaca.Handle, 0);
        }

        /// <summary>
        /// Shows the form without setting new text, so it displays whatever the last fill left in
        /// it.
        /// </summary>
        public void WyswietlFormularz(string tytul, System.Windows.Forms.Form frmWywolujaca)
        {
            OpenWidokFormul(formul, (tytul + "\0").ToCharArray(), frmWywolujaca.Handle, 0);
        }

        public void DrukujFormularz(string tytul, string parametry, System.Windows.Forms.Form frmWywolujaca)
        {
            WypelnijFormularz(parametry);
            PrintFormul(formul, (tytul + "\0").ToCharArray(), frmWywolujaca.Handle, 0);
        }

        public void DrukujFormularz(string tytul, System.Windows.Forms.Form frmWywolujaca)
        {
            PrintFormul(formul, (tytul + "\0").ToCharArray(), frmWywolujaca.Handle, 0);
        }

        public void UsunFormularz()
        {
            DeleteFormul2(formul, 0);
        }

        public void UsunSerwer()
        {
            FreeSerwer();
        }
    }
}
