using Android.Support.V4.App;

namespace Pelmeto.Mitemex.Interfaces
{
    /// <summary>
    /// Puts screens into a container layout of the hosting activity. Callers choose whether a
    /// screen is added or replaced, and whether Back can undo the change.
    /// </summary>
    public interface IFragmentChanger
    {
        /// <summary>
        /// Shows the fragment.
        /// </summary>
        /// <param name="id_WhereToAdd">Layout ID to add the fragment in</param>
        /// <param name="fragment">Fragment to show</param>
        /// <param name="tag">Fragment tag</param>
        void ShowFragment(int id_WhereToAdd, Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false);
    }
}
