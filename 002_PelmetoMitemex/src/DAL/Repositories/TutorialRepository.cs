/*
 * Builds one tutorial page. It loads the tutorial items stored for an enum value and page number
 * and looks up each item's title and description as CopyItem text. It collects the items where
 * both lookups succeed into a TutorialVO.
 */
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Tutorial;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    public class TutorialRepository : MitemexPelmetoDatabaseRepository
    {
        public TutorialVO GetTutorial(TutorialPageEnum tutEnum, int pageNr)
        {
            TutorialVO tutVo = new TutorialVO(tutEnum, pageNr);

            List<TutorialItem> allITems = Database.GetMatchingTutorialItems(tutEnum.GetHashCode(), pageNr);

            foreach (TutorialItem item in allITems)
            {
                TutorialItemVO tutItem = new TutorialItemVO(item);
                
                CopyItem title = Database.GetItem<CopyItem>(new CopyItem(item.title));
                CopyItem description = Database.GetItem<CopyItem>(new CopyItem(item.description));
                
                // Items whose title or description has no CopyItem are dropped from the page.
                if (description != null && title != null)
                {
                    tutItem.Title = title.Value;
                    tutItem.Description = description.Value;
                    tutVo.Items.Add(tutItem);
                    
                    // A value of -1 means no direction. Any other value overwrites the page's
                    // direction, so with items giving 2, -1 and 3 the page ends with 3.
                    if(item.indicationDirection != -1)
                    {
                        tutVo.IndiciationDirection = item.indicationDirection;
                    }
                }
            }

            return tutVo;
        }
    }
}
