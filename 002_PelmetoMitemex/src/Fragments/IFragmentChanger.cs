/*
 * Places a fragment under a tag in a container id; the replace, back-stack and same-fragment-check
 * override flags all default to false.
 */
using Android.Support.V4.App;

namespace Pelmeto.Mitemex.Fragments
{
    public interface IFragmentChanger
    {
        void ShowFragment(int id_WhereToAdd, Fragment fragment, string tag, bool replace = false,
            bool addToBackStack = false, bool overideSameFragmentCheck = false);
    }
}
