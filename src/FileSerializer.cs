/*
 * Loads a Resources TextAsset by path and deserializes its text as T.
 */
using UnityEngine;

public class FileSerializer {
	public static T LoadFromBuild<T>(string p_path) {
		return JsonNestedSerializer.FromJSON<T>((Resources.Load(p_path, typeof(TextAsset)) as TextAsset).text);
	}
}
