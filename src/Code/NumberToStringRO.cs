/*
 * Spells a decimal amount as Romanian words without diacritics. Convert splits the amount into
 * whole units and cents. Numar cuts the whole part into billions, millions, thousands and a last
 * group under a thousand. Grup names each higher group in the feminine and SubMie spells 1 to 999,
 * while CuDe decides where the word "de" goes.
 */
using System;

namespace Pelnero.Dematerializare.Code
{
    /// <summary>
    /// Suma in litere, in limba romana, fara diacritice.
    /// </summary>
    public static class NumberToStringRO
    {
        private static readonly string[] Unitati = { "zero", "unu", "doi", "trei", "patru", "cinci", "sase", "sapte", "opt", "noua" };
        private static readonly string[] Zeci = { "", "zece", "douazeci", "treizeci", "patruzeci", "cincizeci", "saizeci", "saptezeci", "optzeci", "nouazeci" };
        private static readonly string[] Sprezece = { "zece", "unsprezece", "doisprezece", "treisprezece", "paisprezece", "cincisprezece", "saisprezece", "saptesprezece", "optsprezece", "nouasprezece" };

        /// <summary>
        /// Ex. (1234.56, true, "lei") -> "o mie doua sute treizeci si patru de lei si 56/100".
        /// </summary>
        public static string Convert(decimal suma, bool cuZecimale, string moneda)
        {
            decimal parteIntreaga = Decimal.Truncate(suma);
            // Cents are truncated, not rounded: 12.349 gives 34. With cuZecimale false they are
            // left out.
            int centi = (int)((suma - parteIntreaga) * 100);
            long numar = (long)parteIntreaga;

            // Numar(0) would give an empty string because every group is skipped, so zero is
            // spelled here.
            string result = numar == 0 ? Unitati[0] : Numar(numar);
            if (!String.IsNullOrEmpty(moneda))
            {
                result += (CuDe(numar) ? " de " : " ") + moneda;
            }
            if (cuZecimale && centi > 0)
            {
                result += String.Format(" si {0:00}/100", centi);
            }
            return result;
        }

        /// <summary>
        /// "de" from 20 on, when the last two digits are 00 or at least 20: "douazeci de", "o suta de", but "o suta unu".
        /// </summary>
        private static bool CuDe(long numar)
        {
            // Example: 19 gives false, 20 and 100 give true, 105 gives false and 120 gives true.
            return numar >= 20 && (numar % 100 == 0 || numar % 100 >= 20);
        }

        private static string Numar(long numar)
        {
            string result = String.Empty;
            result = Adauga(result, Grup(numar / 1000000000, "un miliard", "miliarde"));
            result = Adauga(result, Grup(numar / 1000000 % 1000, "un milion", "milioane"));
            result = Adauga(result, Grup(numar / 1000 % 1000, "o mie", "mii"));
            // The last group stays masculine, so 1001 reads "o mie unu".
            return Adauga(result, numar % 1000 == 0 ? String.Empty : SubMie((int)(numar % 1000), false));
        }

        private static string Grup(long numar, string unu, string plural)
        {
            if (numar == 0)
                return String.Empty;
            if (numar == 1)
                return unu;
            // A count of 1000 or more billions recurses: 2000 billions gives Numar(2000) = "doua
            // mii", then "doua mii de miliarde".
            string cuvinte = numar < 1000 ? SubMie((int)numar, true) : Numar(numar);
            return cuvinte + (CuDe(numar) ? " de " : " ") + plural;
        }

        /// <summary>
        /// 1..999; feminin (mii, milioane): "doua", "douasprezece", "douazeci si una".
        /// </summary>
        private static string SubMie(int numar, bool feminin)
        {
            string result = String.Empty;
            int sute = numar / 100;
            int rest = numar % 100;
            if (sute == 1)
                result = "o suta";
            else if (sute == 2)
                result = "doua sute";
            else if (sute > 2)
                result = Unitati[sute] + " sute";

            if (rest == 0)
                return result;
            if (rest < 10)
                return Adauga(result, Unitate(rest, feminin, sute > 0));
            if (rest < 20)
                return Adauga(result, (feminin && rest == 12) ? "douasprezece" : Sprezece[rest - 10]);
            return Adauga(result, Zeci[rest / 10] + (rest % 10 == 0 ? String.Empty : " si " + Unitate(rest % 10, feminin, true)));
        }

        private static string Unitate(int cifra, bool feminin, bool compus)
        {
            if (feminin && cifra == 2)
                return "doua";
            // "una" appears only after a tens or hundreds part, as in 21000, which gives "douazeci
            // si una de mii". A lone 1 never gets here from Grup, which answers "o mie" or "un
            // milion" itself.
            if (feminin && cifra == 1 && compus)
                return "una";
            return Unitati[cifra];
        }

        /// <summary>
        /// Skips an empty part, so the result never gets a doubled or leading space.
        /// </summary>
        private static string Adauga(string text, string parte)
        {
            if (parte.Length == 0)
                return text;
            return text.Length == 0 ? parte : text + " " + parte;
        }
    }
}
