/*
 * Turns two JSON responses into lists of value objects. The first is a terms payload of eight
 * category arrays plus a timestamp. The second is a settings payload of labels, urls, settings and
 * optional appredirects. Both methods assign every out list a new empty list up front, Json.NET
 * binds the text to the nested shape classes, and formatTerms wraps each TermsSO in the requested
 * BaseTermsVO subtype. Failures are caught and passed to System.BzLogging.SendException instead of
 * being thrown, so a partly read payload keeps the lists filled before the error.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pelmeto.Mitemex.BL.Factory
{
    /// <summary>
    /// Formats General Calls
    /// </summary>
    public static class GeneralFactory
    {
        /// <summary>
        /// Formats the terms Response
        /// </summary>
        public static void FormatTerms(string json, out IList<CountryVO> countries, out IList<GenreVO> genres, out IList<BaseTermsVO> languages, out IList<BaseTermsVO> formats, out IList<BaseTermsVO> ratings, out IList<BaseTermsVO> technologies, out IList<BaseTermsVO> facilities, out IList<BaseTermsVO> versions, out int timestamp)
        {
            // The out parameters are set before the empty-input check, so the empty path and the
            // failure path still return empty lists and a timestamp of 0.
            countries = new List<CountryVO>();
            genres = new List<GenreVO>();
            languages = new List<BaseTermsVO>();
            formats = new List<BaseTermsVO>();
            ratings = new List<BaseTermsVO>();
            technologies = new List<BaseTermsVO>();
            facilities = new List<BaseTermsVO>();
            versions = new List<BaseTermsVO>();
            timestamp = 0;
            if (!string.IsNullOrEmpty(json))
            {
                try
                {
                    RawGeneralObject jsonObject = JsonConvert.DeserializeObject<RawGeneralObject>(json);
                    // When the terms key is absent, timestamp also stays 0 even if the payload
                    // carries one, and every list stays empty.
                    if (jsonObject.terms != null)
                    {
                        timestamp = jsonObject.timestamp;
                        // formatTerms appends into the list passed in and returns that same
                        // instance. If a later category throws, the categories before it keep
                        // their items.
                        countries = formatTerms<CountryVO>(jsonObject.terms.country, countries);
                        genres = formatTerms<GenreVO>(jsonObject.terms.genre, genres);
                        languages = formatTerms<BaseTermsVO>(jsonObject.terms.language, languages);
                        formats = formatTerms<BaseTermsVO>(jsonObject.terms.format, formats);
                        ratings = formatTerms<BaseTermsVO>(jsonObject.terms.rating, ratings);
                        technologies = formatTerms<BaseTermsVO>(jsonObject.terms.technology, technologies);
                        facilities = formatTerms<BaseTermsVO>(jsonObject.terms.facility, facilities);
                        versions = formatTerms<BaseTermsVO>(jsonObject.terms.version, versions);
                    }
                }
                catch (Exception ex)
                {
                    System.BzLogging.SendException(ex);
                }
            }
        }

        /// <summary>
        /// Formats the settings Response
        /// </summary>
        public static void FormatSettings(string json, out IList<SystemItemVO> systemItems, out IList<SettingVO> copyItems, out IList<SettingVO> urls, out IList<SystemItemVO> appRedirects)
        {
            systemItems = new List<SystemItemVO>();
            copyItems = new List<SettingVO>();
            urls = new List<SettingVO>();
            appRedirects = new List<SystemItemVO>();
            // There is no empty-input check here, unlike FormatTerms. A null, empty or non-object
            // json fails inside this try and is logged, leaving all four lists empty.
            try
            {
                SettingsResponse settingResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingsResponse>(json);

                // Each label is a JSON property whose name becomes the SettingVO key; its value is
                // turned back into JSON text and parsed again as a SettingSO. The cast is
                // unchecked, so a non-property entry or a missing labels section ends the whole
                // parse in the outer catch.
                foreach (JToken item in settingResponse.labels)
                {
                    JProperty prop = item as JProperty;
                    SettingSO settingSO = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingSO>(prop.Value.ToString());
                    copyItems.Add(new SettingVO(prop.Name, settingSO));
                }

                // Urls are read second, so a failure here keeps the labels already added.
                foreach (JToken item in settingResponse.urls)
                {
                    JProperty prop = item as JProperty;
                    SettingSO urlSO = Newtonsoft.Json.JsonConvert.DeserializeObject<SettingSO>(prop.Value.ToString());
                    urls.Add(new SettingVO(prop.Name, urlSO));
                }

                foreach (JToken item in settingResponse.settings)
                {
                    // The exact type comparison keeps only name/value properties and silently
                    // skips any other token kind. The value's JSON text, not a parsed object,
                    // becomes the SystemItemVO value.
                    if (item.GetType() == typeof(JProperty)) //for Xamarin
                    {
                        JProperty prop = item as JProperty;
                        systemItems.Add(new SystemItemVO(prop.Name, prop.Value.ToString()));
                    }
                }

                // appredirects is optional, and each entry has its own try, so one bad entry is
                // logged and the rest are still read.
                if (settingResponse.appredirects != null)
                {
                    foreach (JToken item in settingResponse.appredirects)
                    {
                        try
                        {
                            if (item.GetType() == typeof(JProperty)) //for Xamarin
                            {
                                JProperty prop = item as JProperty;
                                appRedirects.Add(new SystemItemVO(prop.Name, prop.Value.ToString()));
                            }
                        }
                        catch (Exception ex)
                        {
                            System.BzLogging.SendException(ex);
                        }
                    }
                }

                // Reached only when every section has been read without throwing.
                System.BzLogging.Log(settingResponse);
            }
            catch (Exception ex)
            {
                System.BzLogging.SendException(ex);
            }
        }

        #region private functions
        /// <summary>
        /// Wraps each TermsSO in a new T by setting its Terms property and appends it to returnVal.
        /// A null or empty termsList returns returnVal unchanged, and three country entries add
        /// three CountryVO items.
        /// </summary>
        private static IList<T> formatTerms<T>(IList<TermsSO> termsList, IList<T> returnVal) where T : BaseTermsVO, new()
        {
            if (termsList != null && termsList.Count>0)            
            {
                foreach (TermsSO termsSO in termsList)
                {
                    returnVal.Add(new T() { Terms = termsSO});
                }
            }
            return returnVal;
        }
        #endregion

        #region internal classes
        internal class RawGeneralObject
        {
            public int timestamp
            {
                get;
                set;
            }

            public RawTermsObject terms
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Each property is one category array of the terms response; a category missing from the
        /// JSON stays null and yields an empty list.
        /// </summary>
        internal class RawTermsObject
        {
            public IList<TermsSO> country
            {
                get;
                set;
            }
            public IList<TermsSO> genre
            {
                get;
                set;
            }
            public IList<TermsSO> language
            {
                get;
                set;
            }
            public IList<TermsSO> format
            {
                get;
                set;
            }
            public IList<TermsSO> rating
            {
                get;
                set;
            }
            public IList<TermsSO> technology
            {
                get;
                set;
            }
            public IList<TermsSO> facility
            {
                get;
                set;
            }
            public IList<TermsSO> version
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Sections stay as raw JContainer trees so their keys can be any names; FormatSettings
        /// walks them token by token.
        /// </summary>
        internal class SettingsResponse
        {
            public JContainer labels { get; set; }
            public JContainer settings { get; set; }
            public JContainer appredirects { get; set; }
            public JContainer urls { get; set; }
        }
        #endregion
    }
}
