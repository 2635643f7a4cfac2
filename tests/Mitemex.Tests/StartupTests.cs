/*
 * Checks the app's start-up sync against the server: the theaters, movies, people and genres it
 * stores match what the server's open content calls return, a second InitializeApp raises
 * AllSyncedEvent again, a resync without the ad call completes, and one theater's movie list
 * survives parsing, saving and reading back. All tests share AppController.Instance, so the sync
 * state one leaves is what the next one starts from. The "app" collection keeps these tests from
 * running in parallel with one another.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.VO.Marker;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils.Constants;
using Xunit;

namespace Mitemex.Tests
{
    [Collection("app")]
    public class StartupTests
    {
        /// <summary>
        /// Fetches a path under the server's open content API (version 1.3) and parses the reply as
        /// a JSON object, blocking on the result.
        /// </summary>
        static JObject ServerObject(string path)
        {
            using (var client = new HttpClient())
                return JObject.Parse(client.GetStringAsync(GeneralConstants.ServerUrl + "nl/services/content/1.3/open/" + path).Result);
        }

        static JArray ServerList(string path, string key)
        {
            return (JArray)ServerObject(path)[key];
        }

        [Fact]
        public void StartUpSyncStoresTheServersTheatersMoviesPeopleAndTerms()
        {

            Assert.True(AppController.Instance.IsSynced);
            // Both sides are sorted before comparing, so only the set of ids matters, not the
            // order. The server lists theaters under the key "theatres".
            var serverTheaters = ServerList("theaters", "theatres").Select(t => (string)t["tid"]).OrderBy(x => x);
            Assert.Equal(serverTheaters, AppController.Instance.Theaters.Select(t => t.TheaterId).OrderBy(x => x));
            var serverTitles = ServerList("movies?progList=2", "movies").Select(m => (string)m["title"]).OrderBy(x => x);
            Assert.Equal(serverTitles, new MovieRepository().GetAllBaseMovies().Select(m => m.RawTitle).OrderBy(x => x));
            var serverPeople = ServerList("persons?active=1", "persons").Select(p => (int)p["pid"]).ToList();
            // Only the counts are compared: as many stored people must match the ids as the server
            // returned.
            Assert.Equal(serverPeople.Count, new MovieRepository().GetPeopleMatchingId(serverPeople, 1).Count);
            var serverGenres = (JArray)ServerObject("terms")["terms"]["genre"];
            var storedGenres = new MovieRepository().GetFullGenresMatchingId(serverGenres.Select(g => (int)g["teid"]));
            Assert.Equal(serverGenres.Select(g => (string)g["name"]).OrderBy(x => x), storedGenres.Select(g => g.Name).OrderBy(x => x));
        }

        [Fact]
        public void SecondStartOnTheSameDataFolderSyncsAgain()
        {
            bool raised = false;
            // Subscribing before InitializeApp ensures a sync that finishes quickly still sets the
            // flag.
            AppController.Instance.AllSyncedEvent += () => raised = true;

            AppController.Instance.InitializeApp();

            Assert.True(AppFixture.RunMainQueueUntil(() => raised));
            Assert.True(AppController.Instance.IsSynced);
            Assert.NotEmpty(AppController.Instance.Theaters);
        }

        [Fact]
        public void AResyncWithoutTheAdCallEndsWithItsMovieCall()
        {
            var app = AppController.Instance;

            // The terms are fresh: the skipped ad, the four skipped calls and the movie call make up
            // the count, so the sync ends with the movies, well before the 20-second safety net.
            app.ResetUrls(false, false);

            Assert.True(AppFixture.RunMainQueueUntil(() => app.IsSynced, 10));
        }

        [Fact]
        public void ServerMovieListIsParsedSavedAndReadBackWithItsShowtimes()
        {
            string theaterId = AppController.Instance.Theaters.First().TheaterId;
            string json = MitemexServiceAccess.Instance.GetAllMovies(theaterId).Result;

            int timestamp;
            MovieMarkersVO markers;
            var movies = MovieFactory.FormatBaseMovies(json, out timestamp, out markers).ToList();
            var repository = new MovieRepository();
            repository.SaveBaseMovie(movies);
            var stored = repository.GetAllBaseMovies(theaterId).ToList();

            // A positive timestamp shows the parser read one from the server's reply.
            Assert.True(timestamp > 0);
            Assert.Equal(movies.Select(m => m.MovieId).OrderBy(x => x), stored.Select(m => m.MovieId).OrderBy(x => x));
            Assert.Contains(stored, m => m.Dates != null && m.Dates.Any());
            // Every stored performance must carry the theater id the list was requested for.
            Assert.All(stored.Where(m => m.Dates != null).SelectMany(m => m.Dates).SelectMany(d => d.Performances), p => Assert.Equal(theaterId, p.tid));
        }
    }
}
