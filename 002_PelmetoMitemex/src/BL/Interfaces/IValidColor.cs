/*
 * Flag telling whether an item's color is valid.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IValidColor
    {
        bool ValidColor { get; set; }
    }
}
