/*
 * Builds TheaterVO objects from theatre responses: a list form for summaries and a full form for
 * one theatre with its screens. A helper also numbers theaters for a collection view. Json.NET
 * binds the payload to RawTheaterObject or RawFullObject, and formatScreens then fills in the
 * built VO. Parse failures are logged and give an empty list or null instead of an exception.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.Theater;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.Factory
{
    public static class TheaterFactory
    {
        public static IList<TheaterVO> FormatBaseTheaters(string json)
        {
            IList<TheaterVO> returnList = new List<TheaterVO>();
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    RawTheaterObject jsonObject = JsonConvert.DeserializeObject<RawTheaterObject>(json);
                    if (jsonObject.theatres != null)
                    {
                        foreach (BaseTheaterSO theater in jsonObject.theatres)
                        {
                            // Summary theaters get an empty string where the full form passes the
                            // response timestamp.
                            returnList.Add(new TheaterVO(theater, string.Empty));
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.BzLogging.SendException(ex);
                }
            }
            return returnList;
        }

        public static TheaterVO FormatFullTheater(string json)
        {
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    RawFullObject jsonObject = JsonConvert.DeserializeObject<RawFullObject>(json);
                    // Only the first theatre of the array is used. An empty array, empty input or
                    // a failure returns null.
                    if (jsonObject.theatres != null && jsonObject.theatres.Count > 0)
                    {
                        // The int timestamp is passed as its text, and the whole response is kept
                        // in RawJsonData.
                        var formatted = new TheaterVO(jsonObject.theatres[0], jsonObject.timestamp.ToString());
                        formatted = formatScreens(formatted, jsonObject.theatres[0].screens);
                        formatted.RawJsonData = json;
                        return formatted;
                    }
                }
                catch (Exception ex)
                {
                    System.BzLogging.SendException(ex);
                }
            }
            return null;
        }

        public static IList<TheaterCollectionVO> FormatTheatersToCollectionVO(ICollection<TheaterVO> originalList)
        {
            IList<TheaterCollectionVO> returnVal = new List<TheaterCollectionVO>();
            if (originalList != null && originalList.Count > 0)
            {
                // Positions are zero-based in enumeration order, so three theaters get 0, 1 and 2.
                int position = 0;
                foreach (TheaterVO theater in originalList)
                {
                    returnVal.Add(new TheaterCollectionVO(theater, position));
                    position++;
                }

            }

            return returnVal;
        }

        #region private functions

        /// <summary>
        /// A null screens list leaves Screens as the constructor set it. Otherwise Screens is
        /// replaced by a new list, and a screen whose construction throws is logged and left out.
        /// Returns the same instance it was given.
        /// </summary>
        private static TheaterVO formatScreens(TheaterVO voObject, IList<TheatersScreenSO> screens)
        {
            if (screens != null)
            {
                voObject.Screens = new List<TheaterScreenVO>();
                foreach (TheatersScreenSO screenRaw in screens)
                {
                    try { voObject.Screens.Add(new TheaterScreenVO(screenRaw)); }
                    catch (Exception ex)
                    {
                        System.BzLogging.SendException(ex);
                    }
                }
            }
            return voObject;
        }

        #endregion

        #region internal classes

        internal class RawTheaterObject
        {
            public int timestamp
            {
                get;
                set;
            }

            public IList<BaseTheaterSO> theatres
            {
                get;
                set;
            }
        }

        internal class RawFullObject
        {
            public int timestamp
            {
                get;
                set;
            }

            public IList<FullTheaterSO> theatres
            {
                get;
                set;
            }
        }

        #endregion
    }
}
