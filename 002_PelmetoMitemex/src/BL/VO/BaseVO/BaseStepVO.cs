/*
 * Holds shared state for one numbered step view: its step number, whether it may proceed, a title
 * wrapper and a background image.
 */
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.VO.BaseVO
{
    public abstract class BaseStepVO
    {
        public BaseStepVO()
        {

        }
        public BaseStepVO(int step)
        {
            Step = step;
        }

        /// <summary>
        /// Every concrete subclass must implement this.
        /// </summary>
        public abstract void UpdateTitleWrapper();

        public TicketTitleWrapperVO TitleWrapper { get; set; }

        public string BackgroundImage { get; protected set; }
        public int Step { get; set; }
        public bool CanContinue { get; set; }
    }
}
