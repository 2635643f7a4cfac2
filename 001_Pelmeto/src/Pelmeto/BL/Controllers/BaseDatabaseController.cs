using Pelmeto.DL;

namespace Pelmeto.BL.Controllers
{
	/// <summary>
	/// Holds the one open local database that every repository reads and writes.
	/// </summary>
	public class BaseDatabaseController
	{
		public static BaseDatabaseController Instance { get; } = new BaseDatabaseController();

		BasePelmetoDatabase _database;

		public BasePelmetoDatabase GetDatabase { get { return _database; } }

		public void SetDatabase(BasePelmetoDatabase database)
		{
			_database = database;
		}
	}
}
