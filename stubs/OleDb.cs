// Stand-in for System.Data.OleDb (Windows only): runs the SQL on a SQLite file ("Data Source=av.db").
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb {
	
	public class OleDbConnection : SqliteConnection {
		public OleDbConnection(string ConnectionString) : base(ConnectionString) {}
	}
	
	public class OleDbDataAdapter {
		
		public SqliteCommand SelectCommand;
		
		// OLE DB binds ? by position: markers and parameters become ?1, ?2, ...
		public OleDbDataAdapter(string Sql, OleDbConnection Con) {
			int i = 0;
			SelectCommand = new SqliteCommand(Regex.Replace(Sql, @"\?", m => "?" + ++i), Con);
		}
		
		public void Fill(DataTable dt) {
			int i = 0;
			foreach (SqliteParameter p in SelectCommand.Parameters) p.ParameterName = "?" + ++i;
			SqliteConnection Con = SelectCommand.Connection;
			bool Closed = Con.State == ConnectionState.Closed;
			Con.Open();
			dt.Load(SelectCommand.ExecuteReader());
			if (Closed) Con.Close();
		}
	}
}
