/*
 * Mimics a string-valued enum: every read of GetWikitude returns a new instance whose Value is
 * "GetWikitude".
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public class AppCenterExceptionEnum
    {
        private AppCenterExceptionEnum(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
        public static AppCenterExceptionEnum GetWikitude
        {
            get { return new AppCenterExceptionEnum("GetWikitude"); }
        }
    }

}
