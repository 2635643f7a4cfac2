/*
 * Kinds of dropdown; ICardController.UpdateCurrentCard takes one with a position.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum DropdownTypeEnum
    {
        MOVIE,
        THEATER,
        DATE,
        LANGUAGE,
        COUNTRY
    }
}
