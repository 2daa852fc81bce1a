/*
 * Stores progress in PlayerPrefs under fixed keys, so every Profile instance sees the same values.
 * level defaults to 1; levels and rating default to 0.
 */
using UnityEngine;

public class Profile {

	public int level {
		get { return PlayerPrefs.GetInt ("level", 1); }
		set { PlayerPrefs.SetInt ("level", value); }
	}

	public int levels {
		get { return PlayerPrefs.GetInt ("levels"); }
		set { PlayerPrefs.SetInt ("levels", value); }
	}

	public int rating {
		get { return PlayerPrefs.GetInt ("rating"); }
		set { PlayerPrefs.SetInt ("rating", value); }
	}

	public void setStars (int level, int stars) {
		// Each level's stars go under "stars" plus the level number, for example stars2.
		PlayerPrefs.SetInt ("stars" + level, stars);
	}
}
