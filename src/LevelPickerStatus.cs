/*
 * Sets one level button's look: lock state, star count, UFO marker and selection frame. Locking
 * also clears the stars, the selection and the marker.
 */
using System.Collections.Generic;

using UnityEngine;

public class LevelPickerStatus : MonoBehaviour {
	public List<GameObject>		stars;
	public GameObject			pyramid_unlocked;
	public GameObject			pyramid_locked;
	public GameObject			ufo;
	public GameObject			selection;

	public void SetStars(int p_nb_stars) {
		for(int i = 0; i < stars.Count; ++i) {
			// Only the star at index n - 1 is shown, so 2 shows stars[1] alone and 0 hides them
			// all.
			stars[i].SetActive(i == p_nb_stars - 1);
		}
	}

	public void SetSelected(bool p_selected) {
		selection.SetActive (p_selected);
	}

	public void SetUfoHighlight(bool p_ufo) {
		ufo.SetActive (p_ufo);
	}

	public void SetLocked(bool p_locked) {
		pyramid_locked.SetActive (p_locked);
		pyramid_unlocked.SetActive (!p_locked);
		
		if (p_locked) {
			SetStars (0);
			SetSelected (false);
			SetUfoHighlight(false);
		}
	}
}
