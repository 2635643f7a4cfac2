/*
 * Holds a single error message, given at construction and settable afterwards.
 */
using Xamarin.Facebook;

namespace Pelmeto.Mitemex.BL.VO.Error
{
    public class ServiceErrorVO
    {
        public string Error { get; set; }

        public ServiceErrorVO(string error)
        {
            this.Error = error;
        }
    }
}
