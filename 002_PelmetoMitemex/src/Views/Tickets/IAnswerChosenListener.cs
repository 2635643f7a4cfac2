/*
 * Exposes a readable and writable flag that records whether an answer was chosen.
 */
namespace Pelmeto.Mitemex.Views.Tickets
{
    public interface IAnswerChosenListener
    {
        bool AnswerChosen { get; set; }
    }
}
