// Stand-in for Mono.Data.Sqlite (the SQLite provider Unity games ship): only the classes and members
// SQLiteQueriesClass uses, handing each call on to the NuGet package Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite {

	/// <summary>
	/// Unlike the connection in Mono.Data.Sqlite, this one is not IDisposable, so it cannot go in a
	/// using block. Only Close releases it.
	/// </summary>
	public class SqliteConnection {
		internal readonly Microsoft.Data.Sqlite.SqliteConnection inner;

		// Mono takes "URI=file:PATH"; Microsoft.Data.Sqlite takes "Data Source=PATH". Pooling is off
		// so each Close really closes the file.
		public SqliteConnection (string connectionString) {
			string cs = connectionString;
			if (cs.StartsWith ("URI=file:", StringComparison.OrdinalIgnoreCase)) {
				cs = "Data Source=" + cs.Substring ("URI=file:".Length);
			}
			inner = new Microsoft.Data.Sqlite.SqliteConnection (cs + ";Pooling=False");
		}

		public void Open () {
			inner.Open ();
		}

		public void Close () {
			inner.Close ();
		}

		public SqliteCommand CreateCommand () {
			return new SqliteCommand (inner.CreateCommand ());
		}
	}

	public class SqliteCommand : IDisposable {
		readonly Microsoft.Data.Sqlite.SqliteCommand inner;
		public readonly SqliteParameterCollection Parameters;

		internal SqliteCommand (Microsoft.Data.Sqlite.SqliteCommand inner) {
			this.inner = inner;
			Parameters = new SqliteParameterCollection (inner.Parameters);
		}

		/// <summary>
		/// This property can only be set here. In Mono.Data.Sqlite, CommandText can also be read.
		/// </summary>
		public string CommandText {
			set { inner.CommandText = value; }
		}

		public int ExecuteNonQuery () {
			return inner.ExecuteNonQuery ();
		}

		public SqliteDataReader ExecuteReader () {
			return new SqliteDataReader (inner.ExecuteReader ());
		}

		public void Dispose () {
			inner.Dispose ();
		}
	}

	public class SqliteParameterCollection {
		readonly Microsoft.Data.Sqlite.SqliteParameterCollection inner;

		internal SqliteParameterCollection (Microsoft.Data.Sqlite.SqliteParameterCollection inner) {
			this.inner = inner;
		}

		public void AddWithValue (string parameterName, object value) {
			inner.AddWithValue (parameterName, value);
		}
	}

	public class SqliteDataReader {
		readonly Microsoft.Data.Sqlite.SqliteDataReader inner;

		internal SqliteDataReader (Microsoft.Data.Sqlite.SqliteDataReader inner) {
			this.inner = inner;
		}

		public bool Read () {
			return inner.Read ();
		}

		public string GetString (int i) {
			return inner.GetString (i);
		}

		public int GetInt32 (int i) {
			return inner.GetInt32 (i);
		}

		public void Close () {
			inner.Close ();
		}
	}
}
