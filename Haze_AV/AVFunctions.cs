/*
 * Looks up a file's MD5 digest in the Hash table and a process name in the Blacklist table,
 * killing a blacklisted process; the caller supplies the OLE DB connection.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.IO;

namespace Haze_AV {
	
	public class AVFunctions {
		
		private string sPath;
		
		public byte[] ReadFile(string Path) {
			System.Security.Cryptography.MD5 Md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			// FileShare.ReadWrite lets the file be hashed while other processes have it open for
			// writing.
			using (FileStream Infile = new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				return Md5.ComputeHash(Infile);
			}
		}
		
		public bool CheckFile(string Path, OleDbConnection Con) {
			string sAtr = "";
			// Bytes are appended as decimal numbers with no separator, so {1, 23} and {12, 3} both
			// give "123".
			foreach (byte w in ReadFile(Path)) {
				sAtr = sAtr + w;
			}
			if (IsOnHash(sAtr, Con) == true) {
				return true;
			} else {
				return false;
			}
		}
		
		private bool IsOnHash(string Hash, OleDbConnection Con) {
			DataTable dt = new DataTable();
			OleDbDataAdapter da = new OleDbDataAdapter("Select HashCode From Hash Where HashCode = ?", Con);
			da.SelectCommand.Parameters.AddWithValue("@HashCode", Hash);
			da.Fill(dt);
			
			// Only exactly one matching row counts as a hit, so duplicate rows give false.
			if (dt.Rows.Count == 1) {
				return true;
			} else {
				return false;
			}
		}
		
		public bool IsOnBlackList(System.Diagnostics.Process P, OleDbConnection Con) {
			DataTable dt = new DataTable();
			OleDbDataAdapter da = new OleDbDataAdapter("Select EXEName From Blacklist Where EXEName = ?", Con);
			da.SelectCommand.Parameters.AddWithValue("@EXEName", P.ProcessName);
			da.Fill(dt);
			if (dt.Rows.Count == 1) {
				// A failed kill is ignored, so true means blacklisted, not necessarily ended.
				try {P.Kill();} catch {}
				return true;
			} else {
				return false;
			}
		}
		
		public void  Scan() {
			string s;
			foreach (string sFile in  Directory.GetFiles(Path)) {
				s = sFile;
			}
		}
		
		public string Path {
			get {
				return sPath;
			}
			set {
				sPath = value;
			}
		}
	}
}
