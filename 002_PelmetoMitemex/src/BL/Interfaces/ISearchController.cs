/*
 * Search state: IsSearching, switched by ToggleSearch, and the current SearchString. Search takes
 * a saveHistory flag that defaults to false, and a search can be rerun from a SearchHistoryVO.
 */
using Pelmeto.Mitemex.BL.VO.Movie;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ISearchController
    {
        bool IsSearching { get; set; }
        string SearchString { get; }
        void ToggleSearch();
        void Search(string searchQuery, bool saveHistory = false);
        void SearchFromHistory(SearchHistoryVO historyVO);
    }
}
