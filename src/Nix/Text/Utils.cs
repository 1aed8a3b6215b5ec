/*
 * Joins string arrays and left-pads integers with zeros to two, three or four digits.
 */
namespace Nix.Text {
	public class Utils {
	
		public static string JoinStringArray(string [] arr,string separator){
			return string.Join(separator, arr);	
		}

		public static string int2String00(int num) {
			
			if( num > 99 ) {
				return num.ToString();
			}
			
			string fix = "00";
			string sValue = num + string.Empty;
			// Numbers above the width limit return unpadded; otherwise zeros fill the gap, e.g. 7
			// gives "0" + "7" = "07". A minus sign counts as a digit: -5 gives "-5".
			return fix.Substring(0, fix.Length - sValue.Length) + sValue;
		}
		
		public static string int2String000(int num) {
			
			if( num > 999 ) {
				return num.ToString();
			}
			
			string fix = "000";
			string sValue = num + string.Empty;
			return fix.Substring(0, fix.Length - sValue.Length) + sValue;
		}
		
		public static string int2String0000(int num) {
			
			if( num > 9999 ) {
				return num.ToString();
			}
			
			string fix = "0000";
			string sValue = num + string.Empty;
			return fix.Substring(0, fix.Length - sValue.Length) + sValue;
		}
		
	}
	
	
}
