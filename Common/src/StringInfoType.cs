/*
 * Text language kinds; Empty shares value 0 with ChineseType, so they compare equal.
 */
namespace Common
{
    public enum StringInfoType
    {
        ChineseType,
        EnglishType,
        Empty = ChineseType,
    }
}
