/* Stand-in of the native forms server STERF32.DLL (Windows only): keeps each created form and its
   text, and writes each preview and print as a line "PODGLAD|symbol|title|text" or
   "WYDRUK|symbol|title|text" to the file named by STERF32_WYJSCIE, else to stdout. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAKS_FORMUL 64

static char *symbole[MAKS_FORMUL];
static char *teksty[MAKS_FORMUL];

static int Jest(int formul)
{
    return formul > 0 && formul < MAKS_FORMUL && symbole[formul];
}

int LoadSerwerFree(const char *path)
{
    return 1;
}

void FreeSerwer(void)
{
}

int DeleteFormul2(int formul, int param)
{
    if (!Jest(formul))
        return 0;
    free(symbole[formul]);
    free(teksty[formul]);
    symbole[formul] = teksty[formul] = NULL;
    return 1;
}

int CreateFormul(const char *symbol, const char *identyfikator, int param)
{
    for (int f = 1; f < MAKS_FORMUL; f++)
        if (!symbole[f])
        {
            symbole[f] = strdup(symbol);
            teksty[f] = strdup("");
            return f;
        }
    return 0;
}

int SetTextFormul(int formul, const char *tx, int formatuj, int przelicz)
{
    if (!Jest(formul))
        return 0;
    free(teksty[formul]);
    teksty[formul] = strdup(tx);
    return 1;
}

static int Wypisz(const char *rodzaj, int formul, const char *opis)
{
    if (!Jest(formul))
        return 0;
    const char *nazwa = getenv("STERF32_WYJSCIE");
    FILE *plik = nazwa ? fopen(nazwa, "a") : stdout;
    if (!plik)
        return 0;
    fprintf(plik, "%s|%s|%s|%s\n", rodzaj, symbole[formul], opis, teksty[formul]);
    if (nazwa)
        fclose(plik);
    else
        fflush(plik);
    return 1;
}

int OpenWidokFormul(int formul, const char *opis, void *parent, int param)
{
    return Wypisz("PODGLAD", formul, opis);
}

int PrintFormul(int formul, const char *opis, void *parent, int param)
{
    return Wypisz("WYDRUK", formul, opis);
}
