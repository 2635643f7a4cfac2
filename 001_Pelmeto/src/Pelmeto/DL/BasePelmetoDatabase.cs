/*
 * Opens one SQLite connection to a versioned database file and gives subclasses generic read,
 * write and query-building methods plus schema-migration helpers. The constructor builds
 * DatabasePath from the abstract name, version and folder properties, copies the shipped file
 * there if none exists, opens the connection, then calls CheckIfNeedsUpdates, where subclasses can
 * call checkIfNeedsTable, checkIfNeedsUpdate, checkPrimaryKey and removeColumnsFromTable. Most
 * data methods lock on the connection object, and a counter lets nested
 * BeginTransaction/CommitTransaction pairs share one real transaction. Many methods log exceptions
 * through BzLogging and return an empty list, null or -1 instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Pelmeto.BL.Interfaces;
using System.Text.RegularExpressions;

namespace Pelmeto.DL
{
	/// <summary>
	/// The constructor reads the abstract properties before a subclass constructor body has run, so
	/// overrides of OriginalDBLocation, CurrentDBName, DBVersionNr and BaseFolder must not depend
	/// on state set in the subclass constructor.
	/// </summary>
	public abstract class BasePelmetoDatabase
	{
		/// <summary>
		/// Cache for DatabasePath; once it is non-empty, the getter returns it without rebuilding
		/// the path.
		/// </summary>
		protected string _databasePath;
		/// <summary>
		/// Replaced by ResetConnection, and also used as the lock object by most data methods.
		/// </summary>
		SQLiteConnection database;

		ICustomFileHelper _fileHelper;
		protected virtual ICustomFileHelper FileHandler { get { return _fileHelper; } }

		public virtual SQLiteConnection Connection { get { return database; } }

		/// <summary>
		/// Nesting depth of open transactions; 0 means no real SQLite transaction is open.
		/// </summary>
		protected int TransactionAmount = 0;
		/// <summary>
		/// Guards TransactionAmount on its own, apart from the lock on the connection.
		/// </summary>
		object _transactionLocker = new object();

		    public abstract string OriginalDBLocation { get;}
		    public abstract string CurrentDBName { get;}
	        public abstract string DBVersionNr { get;}
            public abstract string BaseFolder { get;}

        public BasePelmetoDatabase(ICustomFileHelper fileHelper)
		{
			_fileHelper = fileHelper;
            
			// An existing file is left as is, so only a missing file is copied. Because the file
			// name includes DBVersionNr, a new version number leads to a fresh copy under a new
			// name.
			if(!FileHandler.Exists(DatabasePath))
                FileHandler.Copy(OriginalDBLocation, DatabasePath, BaseFolder, new string[] { "Images" });


			// The connection must exist before CheckIfNeedsUpdates, because the schema helpers
			// query Connection.
			database = CreateDatabase(DatabasePath);
            CheckIfNeedsUpdates();
		}

		public virtual string DatabasePath
		{
			get
			{
				if (string.IsNullOrEmpty(_databasePath))
				{
					// The file name is CurrentDBName + DBVersionNr + ".pelmeto". For example
					// "main" and "3" give "main3.pelmeto" inside BaseFolder.
					var databaseName = CurrentDBName + DBVersionNr + ".pelmeto";
					_databasePath = FileHandler.ConstructPath(databaseName, BaseFolder);
					BzLogging.Log(_databasePath, "DEBUG", false, false);
				}
				return _databasePath;
			}
		}

		/// <summary>
		/// Only the outermost call opens a real transaction. For example, Begin, Begin, Commit,
		/// Commit gives one database.BeginTransaction and one database.Commit. Exceptions are
		/// logged, not rethrown.
		/// </summary>
		public virtual void BeginTransaction()
		{
			try
			{


				lock (_transactionLocker)
				{
					if (TransactionAmount == 0)
					{
						TransactionAmount++;
						lock (database)
							database.BeginTransaction();
					}
					else
						TransactionAmount++; ;
				}
			}
			catch (Exception ex)
			{
                BzLogging.SendException(ex);
			}
		}

		public virtual void CommitTransaction()
		{
			try
			{

				lock (_transactionLocker)
				{
					// Each call lowers the depth by one, and the commit happens only when the
					// depth reaches zero, so inner commits only close their level.
					TransactionAmount--;
					if (TransactionAmount == 0)
						lock (database)
							database.Commit();
				}
			}
			catch(Exception ex)
			{
                BzLogging.SendException(ex);
			}
		}

		/// <summary>
		/// Table name, key column and key value all come from iDbObj. The key is bound as a
		/// parameter, and the first matching row is returned, or null when no row matches.
		/// </summary>
		public virtual T GetItem<T> (IDatabaseObject iDbObj ) where T : class, IDatabaseObject, new()
		{
			lock(database)
			{
				var items = database.Query<T>("SELECT * FROM " + iDbObj.tblName + " WHERE " + iDbObj.KeyName + " = ?", iDbObj.Key).ToList();
				return items.FirstOrDefault();
			}

		}

		/// <summary>
		/// Returns the row count from sqlite-net Insert; the target table follows the mapping of
		/// the item's runtime type.
		/// </summary>
		public virtual int InsertItem(object item)
		{
			lock (database) {
				return database.Insert (item);
			}
		}

		public virtual int InsertItem<T>(T item) where T:IDatabaseObject{
			lock (database) {
				return database.Insert ((object)item);
			}
		}

		public virtual int InsertOrReplaceItem<T>(IDatabaseObject item) where T: IDatabaseObject
		{
			lock (database) {
				return database.InsertOrReplace ((object)item);
			}
		}

		/// <summary>
		/// Unlike the generic overload, failures are logged here and -1 is returned instead of an
		/// exception.
		/// </summary>
		public virtual int InsertOrReplaceItem(Object item)
		{
			lock (database) {
                try {
                    return database.InsertOrReplace (item);
                }
                catch (Exception e) {
                    BzLogging.SendException(e);
                }
                return -1;
			}
		}

		/// <summary>
		/// sqlite-net deletes by the mapped primary key of the item's runtime type.
		/// </summary>
		public virtual void DeleteItem(Object item)
		{
			lock (database) {
				database.Delete (item);
			}
		}

        public virtual void DeleteItem<T>(T item) where T : IDatabaseObject
        {
            lock (database) {
                database.Delete((object)item);
            }
        }

		/// <summary>
		/// Key/value upsert. If no row has the key, a row holding only the key is inserted, then
		/// the value column is always updated. For example, key "lang" and value "en" first insert
		/// ("lang") and then set the value to "en"; later calls only update.
		/// </summary>
		public virtual void InsertOrUpdateItem<T>(IDatabaseObject item) where T : class, IDatabaseObject, new()
		{
			lock (Connection) {
				var results = Connection.Query<T>("SELECT * FROM "+ item.tblName +" WHERE "+item.KeyName+" = ?", item.Key);
				if (results.Count == 0)
				{
					Connection.Execute("INSERT OR IGNORE INTO " + item.tblName + "(" + item.KeyName + ") VALUES (?)",
						new object[] {
						item.Key
					});
				}
				Connection.Execute("UPDATE "+item.tblName+" SET "+item.ValueName+" = ? WHERE " + item.KeyName + " = ?",
					new object[]
					{
						item.Value,item.Key
					});
			}
		}

		/// <summary>
		/// The table name comes from the sqlite-net mapping of T. On any error the exception is
		/// logged and an empty list is returned.
		/// </summary>
		public virtual List<T>GetFullTableContents<T>() where T : class, new()
		{
			try {
				lock (Connection) {
					return Connection.Query<T> ("SELECT * FROM " + Connection.Table<T> ().Table.TableName + ";");
				}
			}
			catch (Exception ex) {
                BzLogging.SendException(ex);
			}

			return new List<T> ();
		}

        /// <summary>
        /// Removes every row but keeps the table and its schema; errors are logged.
        /// </summary>
        public virtual void ClearTableContents<T>() where T : class, new()
        {
            try {
                lock (Connection) {
                    Connection.Execute("DELETE FROM " + Connection.Table<T>().Table.TableName + ";");

                }
            }
            catch (Exception ex) {
                BzLogging.SendException(ex);
            }
        }

		/// <summary>
		/// Closes and disposes the current connection, then opens a new one on the same path.
		/// </summary>
		public void ResetConnection()
		{
			lock(database)
			{
				if (database != null)
				{
					database.Close();
					database.Dispose();
				}
				database = CreateDatabase(DatabasePath);
			}
		}

		/// <summary>
		/// Returns the first row that GetAllRecordsFromDatabase yields, or null.
		/// </summary>
		public virtual T GetSingleRecordFromDatabase<T> (string[] selection, params Object[] parameters) where T : class, new()
		{
			return GetAllRecordsFromDatabase<T> (selection, parameters).FirstOrDefault();
		}

		/// <summary>
		/// parameters alternate column name and value, and values are bound as strings. For
		/// example, selection {"*"} with ("Id", 5, "Name", "x") gives "SELECT * FROM 'Tbl' WHERE Id
		/// = ? AND Name = ?" with the arguments "5" and "x".
		/// </summary>
		public virtual IEnumerable<T> GetAllRecordsFromDatabase<T> (string[] selection, params Object[] parameters) where T : class, new()
		{
			try {
				lock (Connection) {
					string query = "SELECT ";
					var queryArgs = new List<object> ();
					// Selection items are joined only by spaces, so a list of several columns must
					// carry its own commas.
					foreach (string str in selection) {
						query += str + " ";
					}
					query += "FROM '" + Connection.Table<T> ().Table.TableName + "'";
					if (parameters.Count () > 0)
						query += " WHERE ";
					bool changer = true;
					bool once = true;
					foreach (object obj in parameters) {
						if (changer) {
							if (!once)
								query += " AND ";
							once = false;
							// "or" in a column slot adds no text. It precedes an object[] value
							// that is written as a bracketed OR group.
							if (obj.ToString () != "or") {
								query += obj + " = ";
							}
						} else {
							// Only an object[] value starts an OR group; any other value,
							// including other array types, is bound as one value, and null is
							// bound as an empty string.
							if (obj == null || obj.GetType () != typeof(object [])) {
								query += "?";
								queryArgs.Add (obj != null ? obj.ToString () : "");
							} else {
								changer = true;
								once = true;
								query += " ( ";
								foreach (object obj2 in obj as Array) {
									if (changer) {
										if (!once)
											query += " OR ";
										once = false;
										query += obj2 + " = ";
									} else {
										query += "?";
										queryArgs.Add (obj2 != null ? obj2.ToString () : "");
									}
									changer = !changer;
								}
								// Set to false so the toggle below makes the next item a column
								// name again, and once=false puts " AND " before it.
								changer = false;
								once = false;
								query += " ) ";
							}
						}
						changer = !changer;
					}
					return Connection.Query<T> (query, queryArgs.ToArray ());
				}
			}
			catch (Exception ex) {
                BzLogging.SendException(ex);
				return new List<T> ();
			}
		}

		/// <summary>
		/// parameters alternate column and value, but values are written into the SQL with ToString
		/// and are not bound or quoted. For example, ("Id", 5) gives "DELETE FROM 'Tbl' WHERE Id =
		/// 5", so a text value must include its own quotes. With no parameters every row is
		/// deleted.
		/// </summary>
		public virtual void RemoveFromTable<T>(params Object[] parameters) where T : class, new()
		{
			try {
				lock (Connection) {
					string query = "DELETE FROM '" + Connection.Table<T> ().Table.TableName + "' ";
					if (parameters.Any ()) {
						query += "WHERE ";
						var counter = true;
						var firstParam = false;
						foreach (var param in parameters) {
							if (firstParam)
								query += " AND ";
							query += param.ToString ();
							if (counter) {
								query += " = ";
								firstParam = false;
							} else {
								// After a value, firstParam is true so the next column is preceded
								// by " AND ".
								firstParam = true;
							}
							counter = !counter;
						}
					}
					Connection.Execute (query);
				}
			}
			catch (Exception ex) {
                BzLogging.SendException(ex);
			}

		}
        protected virtual SQLiteConnection CreateDatabase(string path)
        {
            // Create lets the file be made if it is absent, and FullMutex opens SQLite in
            // serialized threading mode.
            return new SQLiteConnectionWithLock (new SQLiteConnectionString (path, SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex, true));
        }


        /// <summary>
        /// Empty by default; it runs at the end of construction, after the connection is open.
        /// </summary>
        protected virtual void CheckIfNeedsUpdates()
        {

        }

        /// <summary>
        /// Replaces each match text in finalString with "?" and collects the match with its first
        /// and last characters removed. For example, the match "'abc'" adds "abc" to values and
        /// puts "?" in its place.
        /// </summary>
        protected string formatStringAfterRegex(MatchCollection v, string finalString, out IList<string> values)
        {
            values = new List<string>();
            foreach (var value in v)
            {
                finalString = finalString.Replace(value.ToString(), "?");
                values.Add(value.ToString().Remove(value.ToString().Length - 1).Remove(0, 1));
            }

            return finalString;
        }

        protected void checkIfNeedsUpdate(string table, string columnName, string columnType )
        {
            lock (Connection)
            {
                var listOfColumns = Connection.Query<TableInfo>("PRAGMA table_info(" + table + ")");
                if (listOfColumns.FirstOrDefault(x => x.name == columnName) == null)
                {
                    var  createCommand = Connection.CreateCommand("");
                    createCommand.CommandText = "ALTER TABLE " + table + " ADD COLUMN " + columnName + " "  + columnType +";";
                    try
                    {
                        createCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        BzLogging.SendException(ex);
                    }

                }
            }
        }

        /// <summary>
        /// SQLite's ALTER TABLE cannot drop a column here, so the table is rebuilt without it. The
        /// steps are: create _backup, copy the remaining columns, drop the original, then rename.
        /// primaryKeys must be given again because the rebuild declares keys only from this list.
        /// A failed create or copy step leaves the original table in place. A later failure can
        /// leave _backup or a missing original.
        /// </summary>
        protected void removeColumnsFromTable(string table, string columnName, string[] primaryKeys)
        {
            lock (Connection)
            {
                var listOfColumns = Connection.Query<TableInfo>("PRAGMA table_info(" + table + ")");
                // When the column is absent, nothing happens.
                if (listOfColumns.FirstOrDefault(x => x.name == columnName) != null)
                {
                    //Create Backup
                    string query = string.Empty;
                    int counter = 0;
                    query += "CREATE TABLE " + table + "_backup (";
                    foreach (TableInfo info in listOfColumns)
                    {
                        if (info.name != columnName)
                        {
                            if (counter != 0)
                            {
                                query += ", ";
                            }
                            query += info.name + " " + info.type;
                            counter++;
                        }
                    }
                    // With an empty primaryKeys array, the rebuilt table has no PRIMARY KEY
                    // clause.
                    if(primaryKeys.Any())
                    {
                        query += ", PRIMARY KEY (";
                        counter = 0;
                        foreach(string primaryKey in primaryKeys)
                        {
                            if(counter != 0)
                            {
                                query += ",";
                            }
                            query += primaryKey;
                            counter++;
                        }
                        query += ")";
                    }
                    query += ");";
                    if (!executeQuery(query))
                        return;

                    //Copy existing data to backup
                    query = "INSERT INTO "+ table+ "_backup SELECT ";
                    counter = 0;
                    foreach (TableInfo info in listOfColumns)
                    {
                        if (info.name != columnName)
                        {
                            if (counter != 0)
                            {
                                query += ", ";
                            }
                            query += info.name;
                            counter++;
                        }
                    }
                    query += " FROM "+table+";";
                    if (!executeQuery(query))
                    {
                        executeQuery("DROP TABLE " + table + "_backup;");
                        return;
                    }
                    
                    // Delete old table
                    query = "DROP TABLE " + table+";";
                    // Results of the drop and rename steps are not checked; a failure is only
                    // logged by executeQuery.
                    executeQuery(query);

                    //Move backup to orginal table
                    query = "ALTER TABLE "+table+"_backup RENAME TO "+table+";";
                    executeQuery(query);

                }
            }
        }

        protected void checkIfNeedsTable(string table, string[][] columns, string [] primaryKeys = null)
        {
            lock (Connection)
            {
                if (columns.Any())
                {
                    var listOfTables = Connection.Query<TableInfo>("PRAGMA table_info(" + table + ")");
                    if (listOfTables == null || !listOfTables.Any())
                    {
                        string query = "CREATE TABLE " + table + " (";
                        int counter = 0;
                        // Each entry is {name, type}; only the first two elements are read.
                        foreach (string[] column in columns)
                        {
                            if (counter != 0)
                            {
                                query += ", ";
                            }
                            query += column[0] + " " + column[1];
                            counter++;
                        }
                        counter = 0;
                        query += ", PRIMARY KEY (";
                        if (primaryKeys != null && primaryKeys.Any())
                        {
                            foreach (string primaryKey in primaryKeys)
                            {
                                if (counter != 0)
                                {
                                    query += ",";
                                }
                                query += primaryKey;
                                counter++;
                            }
                        }
                        else
                        {
                            // Without primaryKeys, every column joins a composite key. For
                            // example, {{"Id","INTEGER"},{"Name","TEXT"}} gives "CREATE TABLE T
                            // (Id INTEGER, Name TEXT, PRIMARY KEY (Id, Name));".
                            foreach (string[] column in columns)
                            {
                                if (counter != 0)
                                {
                                    query += ", ";
                                }
                                query += column[0];
                                counter++;
                            }
                        }

                        query += ")";
                        query += ");";
                        executeQuery(query);
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds the table only when columnName exists and is not yet part of the key (pk 0). A
        /// missing column, or one already in the key, leaves the table as is.
        /// </summary>
        protected void checkPrimaryKey(string table, string columnName)
        {
            lock (Connection)
            {
                var listOfTables = Connection.Query<TableInfo>("PRAGMA table_info(" + table + ")");
                if (listOfTables.Any(x => x.name == columnName && x.pk == 0))
                {
                    //Create Backup
                    string query = string.Empty;
                    int counter = 0;
                    query += "CREATE TABLE " + table + "_backup (";
                    // Add Backup collumns
                    foreach (TableInfo info in listOfTables)
                    {
                        if (counter != 0)
                        {
                            query += ", ";
                        }
                        query += info.name + " " + info.type;
                        counter++;
                    }
                    
                    // Add Primary key String
                    query += ", PRIMARY KEY (";
                    query += columnName;
                    foreach (string primaryKey in listOfTables.Where(x => x.pk != 0).Select(y => y.name))
                    {
                        query += "," + primaryKey;
                    }
                    query += ")";

                    query += ");";
                    if (!executeQuery(query))
                        return;

                    //Copy existing data to backup
                    query = "INSERT INTO " + table + "_backup SELECT ";
                    counter = 0;
                    foreach (TableInfo info in listOfTables)
                    {
                        if (counter != 0)
                        {
                            query += ", ";
                        }
                        query += info.name;
                        counter++;
                    }
                    query += " FROM " + table + ";";
                    // If the copy fails, for example because existing rows repeat under the wider
                    // key, _backup is dropped and the original table stays in place.
                    if (!executeQuery(query))
                    {
                        executeQuery("DROP TABLE " + table + "_backup;");
                        return;
                    }

                    // Delete old table
                    query = "DROP TABLE " + table + ";";
                    executeQuery(query);

                    //Move backup to orginal table
                    query = "ALTER TABLE " + table + "_backup RENAME TO " + table + ";";
                    executeQuery(query);
                }
            }
        }

        /// <summary>
        /// Errors are logged and swallowed; the result tells whether the query ran.
        /// </summary>
        private bool executeQuery(string query)
        {
            lock (Connection)
            {
                try
                {
                    Connection.Execute(query);
                    return true;
                }
                catch (Exception ex)
                {
                    BzLogging.SendException(ex);
                    return false;
                }
            }

        }

        internal class TableInfo
        {
            public string name { get; set; }
            public string type { get; set; }
            public int pk { get; set; }
            public TableInfo() { }
        }
	}
}
