/*
 * Describes an activity that owns a toolbar, a popup overlay and a tutorial overlay, with methods
 * to set up each overlay. ShowOverlay takes a popup type, its content and an action that receives
 * popup content back.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Views.Overlay;
using Pelmeto.Mitemex.Views.Tutorial;

namespace Pelmeto.Mitemex.Activities
{
    public interface IActivity_Base_ActionBar
    {
        Android.Support.V7.Widget.Toolbar Toolbar { get; set; }

        View_Overlay_Base Overlay { get; set; }
        Tutorial_Overlay_Base TutorialOverlay { get; set; }

        void InitializeOverlay();
        void InitializeTutorialOverlay();
        void ShowOverlay(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction);
    }
}
