/*
 * Two person kinds, actor and director, numbered from 1.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum PersonTypeEnum
    {
        ACTOR = 1,
        DIRECTOR = 2
    }
}
