using System;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Code
{
    public static class Validations
    {
        private const string Digits = "0123456789";
        private const string EnglishLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        // The punctuation that foreign (SWIFT) payment addresses may hold.
        private const string SwiftPunctuation = "/-?:().,'+";

        #region Key filters

        public static void NumericKeyPressValidator(object sender, KeyPressEventArgs e)
        {
            FilterKey(e, Digits);
        }

        public static void AlphaNumericKeyPressValidator(object sender, KeyPressEventArgs e)
        {
            FilterKey(e, EnglishLetters + Digits);
        }

        public static void EnglishLettersSpaceKeyPressValidator(object sender, KeyPressEventArgs e)
        {
            FilterKey(e, AllowedChars(ValidateType.EnglishLettersSpace));
        }

        public static void EnglishLettersDigitsSpaceKeyPressValidator(object sender, KeyPressEventArgs e)
        {
            FilterKey(e, AllowedChars(ValidateType.EnglishLettersDigitsSpace));
        }

        public static void EnglishLettersDigitsSpacePlusKeyPressValidator(object sender, KeyPressEventArgs e)
        {
            FilterKey(e, AllowedChars(ValidateType.EnglishLettersDigitsSpacePlus));
        }

        /// <summary>
        /// Control keys (Backspace, Ctrl+C, Ctrl+V...) always pass; any other character outside the
        /// set is swallowed.
        /// </summary>
        private static void FilterKey(KeyPressEventArgs e, string allowed)
        {
            if (!char.IsControl(e.KeyChar) && allowed.IndexOf(e.KeyChar) < 0)
            {
                e.Handled = true;
            }
        }

        #endregion

        private static string AllowedChars(ValidateType type)
        {
            switch (type)
            {
                case ValidateType.Numeric:
                    return Digits;
                case ValidateType.EnglishLettersSpace:
                    return EnglishLetters + " ";
                case ValidateType.EnglishLettersDigitsSpace:
                    return EnglishLetters + Digits + " ";
                default:
                    return EnglishLetters + Digits + " " + SwiftPunctuation;
            }
        }

        /// <summary>
        /// True when every character of the text belongs to the set; an empty text passes.
        /// </summary>
        public static bool CheckText(string text, ValidateType type)
        {
            string allowed = AllowedChars(type);
            foreach (char c in text)
            {
                if (allowed.IndexOf(c) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static bool AllDigits(string text)
        {
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 13 digits; the last is the sum of the first 12 times the key 279146358279, mod 11, where
        /// 10 counts as 1.
        /// </summary>
        public static bool ValidateCNP(string cnp)
        {
            const string key = "279146358279";
            if (cnp == null || cnp.Length != 13 || !AllDigits(cnp))
            {
                return false;
            }

            int sum = 0;
            for (int i = 0; i < 12; i++)
            {
                sum += (cnp[i] - '0') * (key[i] - '0');
            }
            int control = sum % 11;
            if (control == 10)
            {
                control = 1;
            }
            return control == cnp[12] - '0';
        }

        /// <summary>
        /// 2 to 10 digits; the last is the rest, right-aligned under the key 753217532, summed,
        /// times 10, mod 11, where 10 counts as 0.
        /// </summary>
        public static bool ValidateCIF(string cif)
        {
            const string key = "753217532";
            if (cif == null || cif.Length < 2 || cif.Length > 10 || !AllDigits(cif))
            {
                return false;
            }

            string rest = cif.Substring(0, cif.Length - 1);
            int offset = key.Length - rest.Length;
            int sum = 0;
            for (int i = 0; i < rest.Length; i++)
            {
                sum += (rest[i] - '0') * (key[offset + i] - '0');
            }
            int control = sum * 10 % 11;
            if (control == 10)
            {
                control = 0;
            }
            return control == cif[cif.Length - 1] - '0';
        }

        /// <summary>
        /// ISO 13616: 15 to 34 capital letters and digits; with the first four characters moved to
        /// the end and each letter read as a number (A = 10 ... Z = 35), the number mod 97 is 1.
        /// </summary>
        public static bool ValidateIBAN(string iban)
        {
            if (iban == null || iban.Length < 15 || iban.Length > 34)
            {
                return false;
            }

            string moved = iban.Substring(4) + iban.Substring(0, 4);
            int rest = 0;
            foreach (char c in moved)
            {
                if (c >= '0' && c <= '9')
                {
                    rest = (rest * 10 + (c - '0')) % 97;
                }
                else if (c >= 'A' && c <= 'Z')
                {
                    rest = (rest * 100 + (c - 'A' + 10)) % 97;
                }
                else
                {
                    return false;
                }
            }
            return rest == 1;
        }
    }
}
