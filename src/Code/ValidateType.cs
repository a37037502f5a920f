/*
 * Four character sets; Validations.AllowedChars maps each to its allowed characters.
 */
namespace Pelnero.Dematerializare.Code
{
    public enum ValidateType
    {
        Numeric,
        EnglishLettersSpace,
        EnglishLettersDigitsSpace,
        EnglishLettersDigitsSpacePlus
    }
}
