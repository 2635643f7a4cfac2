/*
 * Key-value pair whose two strings are fixed by the constructor and read-only from outside.
 */
using System;
namespace Pelmeto.Mitemex.BL.VO
{
	public class SystemItemVO
	{
        public SystemItemVO(String key, String value)
        {
            Key = key;
            Value = value;
        }

        public String Key { get; private set; }

        public String Value { get; private set; }
	}
}
