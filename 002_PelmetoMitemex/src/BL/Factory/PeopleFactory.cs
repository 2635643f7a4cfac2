/*
 * Parses a people response into BaseActorDirectorVO objects, one for each entry in its persons
 * array, through the RawPeopleObject shape. Null or empty input and any parse failure yield an
 * empty list, and the exception is logged.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.Factory
{
    public static class PeopleFactory
    {
        /// <summary>
        /// Formats a json string to a list of BaseActorDirectorVO
        /// </summary>
        /// <param name="json">The json String</param>
        /// <returns>list of parsed BaseActorDirectorVO</returns>
        public static IList<BaseActorDirectorVO> FormatBasePeople(string json)
        {
            IList<BaseActorDirectorVO> returnList = new List<BaseActorDirectorVO>();
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    RawPeopleObject jsonObject = JsonConvert.DeserializeObject<RawPeopleObject>(json);

                    // persons is not checked for null, so a payload without it throws here and the
                    // catch returns an empty list. Entries added before a failing one are kept.
                    foreach (PeopleSO person in jsonObject.persons)
                    {
                        returnList.Add(new BaseActorDirectorVO(person));
                    }
                }
                catch (Exception ex)
                {
                    System.BzLogging.SendException(ex);
                }
            }
            return returnList;
        }

        #region internal classes

        internal class RawPeopleObject
        {
            public int timestamp
            {
                get;
                set;
            }

            public IList<PeopleSO> persons
            {
                get;
                set;
            }
        }
        #endregion
    }
}
