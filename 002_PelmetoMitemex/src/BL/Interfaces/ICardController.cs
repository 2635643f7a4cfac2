/*
 * Steps a card flow through CardsStepList, with CurrentCard as the position. CanContinue and
 * CanGoBack are read-only flags beside GoToNextStep and GoToPreviousStep, and UpdateCurrentCard
 * applies a dropdown choice by position.
 */
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;


namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ICardController
    {
        BaseStepVO CurrentCard { get; set; }
        IList<BaseStepVO> CardsStepList { get; set; }
        bool CanContinue { get; }
        bool CanGoBack { get; }

        void GoToPreviousStep();
        void GoToNextStep();
        
        void UpdateCurrentCard(DropdownTypeEnum enumVal, int position);
    }
}
