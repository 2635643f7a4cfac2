/*
 * Gives an enum value's underlying number, e.g. PersonTypeEnum.DIRECTOR gives 2.
 */
using System;

namespace Pelmeto.Mitemex.Utils
{
    public static class EnumExtension
    {
        public static int GetInt(Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
