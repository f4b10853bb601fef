/*
 * Tests the logger and AVFunctions; the database tests build a temporary database from the shared
 * schema holding one row, then check a lookup against it.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using Haze_AV;
using Xunit;

public class Tests {
	
	[Fact]
	public void Write() {
		File.WriteAllText("Log.txt", "Old\n");
		new Logger.MyClass().Write("New");
		Assert.Equal(new[] { "Old", DateTime.Now.ToLongDateString() + " New" }, File.ReadAllLines("Log.txt"));
	}
	
	/// <summary>
	/// Returns the connection closed, after one command runs the schema and inserts Value as a
	/// single-column row.
	/// </summary>
	private OleDbConnection Db(string Table, string Value) {
		OleDbConnection Con = new OleDbConnection("Data Source=" + Path.GetTempFileName());
		Con.Open();
		var cmd = Con.CreateCommand();
		cmd.CommandText = File.ReadAllText("../../../../Haze_AV/Schema.sql") + "Insert Into " + Table + " Values ($v)";
		cmd.Parameters.AddWithValue("$v", Value);
		cmd.ExecuteNonQuery();
		Con.Close();
		return Con;
	}
	
	[Fact]
	public void CheckFile() {
		string f = Environment.ProcessPath;
		// string.Concat joins each byte's decimal text without separators, as bytes 1 and 255 give
		// 1255.
		OleDbConnection Con = Db("Hash", string.Concat(MD5.HashData(File.ReadAllBytes(f))));
		Assert.True(new AVFunctions().CheckFile(f, Con));
		Assert.False(new AVFunctions().CheckFile(Path.GetTempFileName(), Con));
	}
	
	[Fact]
	public void IsOnBlackList() {
		OleDbConnection Con = Db("Blacklist", "sleep");
		Process P = Process.Start("sleep", "60");
		Assert.True(new AVFunctions().IsOnBlackList(P, Con));
		// Passes only if the 60-second sleep ended early, within five seconds.
		Assert.True(P.WaitForExit(5000));
		Assert.False(new AVFunctions().IsOnBlackList(Process.GetCurrentProcess(), Con));
	}
	
	[Fact]
	public void Scan() {
		AVFunctions av = new AVFunctions { Path = "/no/such/folder" };
		Assert.Throws<DirectoryNotFoundException>(() => av.Scan());
	}
}
