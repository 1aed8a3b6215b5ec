/*
 * Computes val as a percentage of max, converting int arguments to float; a max of zero or less
 * returns defaultValue, 0 if omitted.
 */
using UnityEngine;

namespace Nix.Maths {
	public class Utils {
	
		public static float getPercent(int max, int val) {
			return getPercent(max, val, 0f);
		}
		
		public static float getPercent(float max, float val) {
			return getPercent(max, val, 0f);
		}

		public static float getPercent(int max, int val, float defaultValue) {
			return getPercent( (float) max, (float) val, defaultValue );
		}
		
		public static float getPercent(float max, float val, float defaultValue) {
			if( max > 0 ) {
				// E.g. max 200, val 50 gives 25.
				return val / max * 100f;
			}

			return defaultValue;
		}
		
	}

}
