/*
 * Callbacks for a date picker: a chosen year, month and day, or cancel.
 */
namespace Pelmeto.Mitemex.Fragments
{
    public interface IDatePickerListener
    {
        void OnTimeSet(int year, int month, int day);
        void Cancel();
    }
}
