/*
 * Reads and writes app data in the local database through the inherited Database object and turns
 * its rows into view objects. Key/value system items and URLs are read by key and written one at a
 * time or in a batch. App redirections and the eight term tables are replaced as a whole, but only
 * when the incoming list has items. GetAllAdjustableSettings builds settings groups from a
 * parent/child settings table and reads each setting's current value back through GetSystemValue.
 * The term lookups take lists of ids and return descriptions or BaseTermsVO objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.BL.VO.Settings;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.Utils;

namespace Pelmeto.Mitemex.DAL.Repositories
{
    /// <summary>
    /// The Xamarin.Android linker keeps every member of this class, so members that are reached
    /// only by reflection are not stripped.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class GeneralRepository : MitemexPelmetoDatabaseRepository, ICollectTerms
    {
        /// <summary>
        /// Looks up the row through a SystemItem built from the key alone. When no row matches it
        /// returns "" rather than null, so callers such as the BOOL branch of
        /// GetAllAdjustableSettings can pass the result straight to ToBool.
        /// </summary>
        public string GetSystemValue(string key)
        {
            SystemItem systemItem = Database.GetItem<SystemItem>(new SystemItem(key));
            string value = "";

            if (systemItem != null)
            {
                value = systemItem.Value;
            }

            return value;
        }

        public IEnumerable<SystemItemVO> GetAllNamespaceSystemItems()
        {
            // ToList runs the query once before each DBAppRedirections row is mapped to a
            // SystemItemVO from its Urlscheme and Namespace.
            var list = Database.GetAllNamespaceSystemItems().ToList();
            return list.Convert<SystemItemVO, DBAppRedirections>(x => new SystemItemVO(x.Urlscheme, x.Namespace));
        }

        public void InsertOrUpdateSystemItem(string key, string value)
        {
            // Holding the lock on Database.Connection keeps this write from interleaving with
            // other code that locks the same object.
            lock (Database.Connection)
            {
                SystemItem item = new SystemItem(key, value);
                Database.InsertOrUpdateItem<SystemItem>(item);
            }
        }

        public void InsertOrUpdateAllUrls(IEnumerable<SettingVO> urls)
        {
            // All rows are written in one transaction, one DBUrl per SettingVO. Unlike the
            // redirection and term writers, this method clears no table first.
            Database.BeginTransaction();
            foreach (SettingVO url in urls)
            {
                Database.InsertOrReplaceItem(new DBUrl(url));
            }

            Database.CommitTransaction();
        }

        public void InsertOrUpdateAppRedirections(IEnumerable<SystemItemVO> redirects)
        {
            // A null or empty list returns before ClearTableContents, so nothing is touched.
            // Otherwise the clear runs before BeginTransaction, outside the transaction that wraps
            // the inserts.
            if (redirects != null && redirects.Any())
            {
                Database.ClearTableContents<DBAppRedirections>();
                Database.BeginTransaction();
                foreach (SystemItemVO redirect in redirects)
                {
                    Database.InsertDefaultObject(new DBAppRedirections(redirect));
                }

                Database.CommitTransaction();
            }
        }

        public string GetUrl(string key)
        {
            // Returns null when no DBUrl matches the key. This differs from GetSystemValue, which
            // returns "".
            DBUrl url = Database.GetItem<DBUrl>(new DBUrl(key));
            return url?.Value;
        }

        /// <summary>
        /// Rows with Parent 0 are groups, and rows whose Parent equals a group's Id are that
        /// group's settings. For example, rows {Id 1, Parent 0}, {Id 5, Parent 1} and {Id 6, Parent
        /// 1} give one group holding up to two settings. The settings sequence is filtered again
        /// for every group.
        /// </summary>
        public IEnumerable<SettingsGroupVO> GetAllAdjustableSettings(LanguageEnum language, CountryEnum country)
        {
            IEnumerable<DBSetting> settings = Database.GetAllRecordsFromDatabase<DBSetting>(new[] {"*"});
            ICollection<SettingsGroupVO> allSettings = new List<SettingsGroupVO>();
            foreach (DBSetting setting in settings.Where(x => x.Parent == 0))
            {
                IEnumerable<DBSetting> collection = settings.Where(x => x.Parent == setting.Id);
                SettingsGroupVO item = new SettingsGroupVO(AppController.Instance.GetCopy(setting.CopyTag), setting.Id);
                foreach (DBSetting info in collection)
                {
                    // This check reads AppController.Instance.Country, not the country parameter.
                    // In Switzerland the three popup toggles are left out of the group.
                    if (AppController.Instance.Country == CountryEnum.SWITZERLAND && (info.SettingsKey == "HideLikedPopup" ||
                                                                                      info.SettingsKey == "HideWatchedPopup" ||
                                                                                      info.SettingsKey == "HideLikedTheaterPopup"))
                    {
                        continue;
                    }

                    string copy = AppController.Instance.GetCopy(info.CopyTag);
                    string selectedValue = string.Empty;
                    switch ((SettingsTypeEnum) info.SettingType)
                    {
                        // RESET_IMAGES rows add nothing to the group. Any type the switch does not
                        // list also adds nothing.
                        case SettingsTypeEnum.RESET_IMAGES:
                            continue;
                        case SettingsTypeEnum.BOOL:
                            // The stored string comes from the system item table under the same
                            // SettingsKey. A missing key yields "", which is what ToBool then
                            // gets.
                            selectedValue = GetSystemValue( info.SettingsKey);
                            item.Settings.Add(new BoolSettingVO(copy, info.SettingsKey, selectedValue.ToBool()));
                            break;
                        case SettingsTypeEnum.TEXT:
                            selectedValue = GetSystemValue( info.SettingsKey);
                            item.Settings.Add(new TextSettingVO(copy, info.SettingsKey, selectedValue));
                            break;
                        case SettingsTypeEnum.LIST:
                            // Only Belgium and Luxembourg get a two-language choice list:
                            // Dutch/French and French/English. Every other country gets a
                            // read-only text setting that shows the current language. Each lookup
                            // passes the enum's GetHashCode, which for an int-backed enum is its
                            // numeric value.
                            if (info.SettingsKey == "AppLanguage")
                            {
                                ListSettingVO vo = new ListSettingVO(copy, info.SettingsKey);
                                if (country == CountryEnum.BELGIUM)
                                {
                                    vo.SettingsItems = new List<string>
                                    {
                                        Database.GetMatchingLanguage(LanguageEnum.DUTCH.GetHashCode()),
                                        Database.GetMatchingLanguage(LanguageEnum.FRENCH.GetHashCode()),
                                    };
                                    vo.SelectedValue = Database.GetMatchingLanguage(language.GetHashCode());
                                    item.Settings.Add(vo);
                                }
                                else if (country == CountryEnum.LUXEMBOURG)
                                {
                                    vo.SettingsItems = new List<string>
                                    {
                                        Database.GetMatchingLanguage(LanguageEnum.FRENCH.GetHashCode()),
                                        Database.GetMatchingLanguage(LanguageEnum.ENGLISH.GetHashCode()),
                                    };
                                    vo.SelectedValue = Database.GetMatchingLanguage(language.GetHashCode());
                                    item.Settings.Add(vo);
                                }
                                else
                                {
                                    selectedValue = Database.GetMatchingLanguage(language.GetHashCode());
                                    item.Settings.Add(new TextSettingVO(copy, info.SettingsKey, selectedValue));
                                }
                            }
                            else if (info.SettingsKey == "AppCountry")
                            {
                                ListSettingVO listSelectionSetting = new ListSettingVO(copy, info.SettingsKey);

                                listSelectionSetting.SelectedValue = Database.GetMatchingCountry(country.GetHashCode());
                                listSelectionSetting.SettingsItems = Database.GetAllAppCountries();
                                item.Settings.Add(listSelectionSetting);
                            }

                            break;
                    }
                }

                // The group is added even when every child was skipped, so a group can have no
                // settings.
                allSettings.Add(item);
            }

            return allSettings;
        }

        public IEnumerable<BaseCollectionVO> GetFaq()
        {
            IEnumerable<DBFaq> databaseFaq = Database.GetAllRecordsFromDatabase<DBFaq>(new[] {"*"});
            ICollection<BaseCollectionVO> faq = new List<BaseCollectionVO>();
            // A null result yields an empty list. Each entry gets its zero-based position, so the
            // first row gets 0 and the second gets 1.
            if (databaseFaq != null)
            {
                int count = 0;
                foreach (DBFaq item in databaseFaq)
                {
                    faq.Add(new MyMitemexUrlVO(count, item));
                    count++;
                }
            }

            return faq;
        }

        public void SaveTerms(IList<CountryVO> countries, IList<GenreVO> genres, IList<BaseTermsVO> languages, IList<BaseTermsVO> formats, IList<BaseTermsVO> ratings,
            IList<BaseTermsVO> technologies, IList<BaseTermsVO> facilities, IList<BaseTermsVO> versions)
        {
            // Each list goes to its own table in its own transaction. A null or empty list leaves
            // that table as it was while the others are still saved.
            saveTerm(countries, x => new DBCountry(x));
            saveTerm(genres, x => new DBGenre(x));
            saveTerm(languages, x => new DBMovieLanguage(x));
            saveTerm(formats,x => new DBMovieFormat(x));
            saveTerm(ratings, x => new DBMovieRating(x));
            saveTerm(technologies, x => new DBMovieTechnology(x));
            saveTerm(facilities, x => new DBMovieFacility(x));
            saveTerm(versions,x => new DBMovieVersion(x));
        }

        public IList<string> GetAllFormatsMatchingIds(IList<int> ids)
        {
            // A null or empty id list returns a new empty list without a query. "FormatId" is the
            // column the ids are matched against.
            if (ids != null && ids.Count > 0)
            {
                IEnumerable<DBMovieFormat> formats = Database.GetAllTermsMatchingId<DBMovieFormat>(ids, "FormatId");
                return generateTermsReturnValues(formats, x => x.Description);
            }

            return new List<string>();
        }

        public IList<string> GetAllSubtitlesMatchingIds(IList<int> ids)
        {
            if (ids != null && ids.Count > 0)
            {
                // The same guard applies here, with ids matched on "LanguageId" and only each
                // row's Description returned.
                IEnumerable<DBMovieLanguage> languages = Database.GetAllTermsMatchingId<DBMovieLanguage>(ids, "LanguageId");
                return generateTermsReturnValues(languages, x => x.Description);
            }

            return new List<string>();
        }

        public IList<string> GetAllVersionMatchingIds(IList<int> ids)
        {
            if (ids != null && ids.Count > 0)
            {
                // The same guard applies here, with ids matched on "VersionId".
                IEnumerable<DBMovieVersion> versions = Database.GetAllTermsMatchingId<DBMovieVersion>(ids, "VersionId");
                return generateTermsReturnValues(versions, x => x.Description);
            }

            return new List<string>();
        }

        public IList<BaseTermsVO> GetAllFacilitiesMatchingIds(IList<int> ids)
        {
            if (ids != null && ids.Count > 0)
            {
                // Returns full BaseTermsVO objects (Id, Description and ImageUrl) instead of plain
                // strings, matched on "FacilityId".
                IEnumerable<DBMovieFacility> facilities = Database.GetAllTermsMatchingId<DBMovieFacility>(ids, "FacilityId");
                return generateTermsFullReturnValues(facilities, x => new BaseTermsVO(x.Id, x.Description, x.ImageUrl));
            }

            return new List<BaseTermsVO>();
        }

        public IList<BaseTermsVO> GetAllTechnologiesMatchingIds(IList<int> ids)
        {
            if (ids != null && ids.Count > 0)
            {
                // Matched on "TechnologyId". The result has the same shape as the facilities
                // lookup.
                IEnumerable<DBMovieTechnology> technologies = Database.GetAllTermsMatchingId<DBMovieTechnology>(ids, "TechnologyId");
                return generateTermsFullReturnValues(technologies, x => new BaseTermsVO(x.Id, x.Description, x.ImageUrl));
            }

            return new List<BaseTermsVO>();
        }

        public IList<CountryVO> GetAllCountriesForApp()
        {
            // Every DBAppCountry row is converted to a CountryVO, with no filtering.
            IEnumerable<DBAppCountry> countries = Database.GetAllRecordsFromDatabase<DBAppCountry>(new[] {"*"});
            IList<CountryVO> appCountries = new List<CountryVO>();
            foreach (DBAppCountry country in countries)
            {
                appCountries.Add(new CountryVO(country));
            }

            return appCountries;
        }

        public CountryVO GetCountryInfo(int countryId)
        {
            // The object array pairs the column name "CountryId" with the value to match. The
            // method returns null when no row is found.
            DBAppCountry country = Database.GetSingleRecordFromDatabase<DBAppCountry>(new[] {"*"}, new object[] {"CountryId", countryId});
            if (country != null)
            {
                return new CountryVO(country);
            }

            return null;
        }

        /// <summary>
        /// T is the incoming term type and U is the database row type that formatMethod builds from
        /// it. The clear, the inserts and the commit all run only when the list has items.
        /// </summary>
        private void saveTerm<T, U>(IList<T> terms, System.Func<T, U> formatMethod) where U : class, new() where T : new()
        {
            if (terms != null && terms.Any())
            {
                Database.ClearTableContents<U>();
                Database.BeginTransaction();
                if (terms != null && terms.Count > 0)
                {
                    foreach (T item in terms)
                    {
                        Database.InsertDefaultObject(formatMethod.Invoke(item));
                    }
                }

                Database.CommitTransaction();
            }
        }

        /// <summary>
        /// Produces one string per row, in the sequence's order. The sequence must not be null,
        /// because it is enumerated directly.
        /// </summary>
        private IList<string> generateTermsReturnValues<T>(IEnumerable<T> list, System.Func<T, string> formatMethod) where T : new()
        {
            IList<string> countries = new List<string>();
            foreach (T item in list)
            {
                countries.Add(formatMethod.Invoke(item));
            }

            return countries;
        }

        /// <summary>
        /// This is the general form of the string helper: each row D is mapped to a T by
        /// formatMethod, and the order is kept.
        /// </summary>
        private IList<T> generateTermsFullReturnValues<D, T>(IEnumerable<D> list, System.Func<D, T> formatMethod) where T : class, new() where D : new()
        {
            IList<T> countries = new List<T>();
            foreach (D item in list)
            {
                countries.Add(formatMethod.Invoke(item));
            }

            return countries;
        }
    }
}
