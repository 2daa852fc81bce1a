/*
 * Looks up text by key in the Localization resource, which is read again on every call. The first
 * matching line wins, and an unknown key returns the key itself.
 */
using UnityEngine;

// Lines "key=text".
public static class Localization {

	public static string getText (string key) {
		foreach (string line in (Resources.Load ("Localization") as TextAsset).text.Split ('\n')) {
			if (line.StartsWith (key + "=")) return line.Substring (key.Length + 1).Trim ();
		}
		return key;
	}
}
