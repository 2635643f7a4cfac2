/*
 * Color with red, green and blue channels plus the ValidColor flag from IValidColor. The channels
 * can be set only through the four-argument constructor; the parameterless one leaves all of them
 * zero and the flag false.
 */
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.BL.VO
{
    public class RGBColor : IValidColor
    {
        #region IValidColor properties

        public bool ValidColor { get; set; }
        #endregion

        public RGBColor()
        { }

        public RGBColor(bool validColor, int r, int g, int b)
        {
            ValidColor = validColor;
            Red = r;
            Green = g;
            Blue = b;
        }

        public int Red { get; private set; }

        public int Green { get; private set; }

        public int Blue { get; private set; }
    }
}
