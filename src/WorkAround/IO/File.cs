/*
 * Static wrappers forwarding whole-file byte and text reads and writes to System.IO.File with
 * unchanged arguments; with no try/catch, any exception from those calls reaches the caller.
 */
using System.IO;

namespace WorkAround.IO {
	public class File {
		
		 public static byte [] ReadAllBytes(string path) {
			return System.IO.File.ReadAllBytes(path);
		}
		
		 public static void WriteAllBytes(string path, byte[] contents)
		{
			System.IO.File.WriteAllBytes(path, contents);
		}
		
		 public static string ReadAllText(string path) {
			return System.IO.File.ReadAllText(path);
		}
		
		 public static void WriteAllText(string path, string contents)
		{
			System.IO.File.WriteAllText(path, contents);
		}
	}
	
}
