/*
 * Scrolls a chapter page horizontally in the level picker and switches chapters when it is dragged
 * or pushed past boundary markers. Drag feeds a per-frame x offset. Each Update first checks the
 * page's x against the markers: it may start an outward push, or switch chapters and wrap the page
 * to the opposite side. Move then applies the offset with decay, or springs the page back toward x
 * = 0. Next and Previous only set a forced push, which Update turns into the same outward motion,
 * and a chapter switch refreshes the arrows, the level buttons and, after a delay, the title
 * label.
 */
using System.Collections.Generic;

using UnityEngine;

public class ChapterPage : MonoBehaviour {
	public List<GameObject>		gameobject_boundaries;
	public List<GameObject>		gameobject_navigation_arrows;
	public UILabel				chapter_label;

	/// <summary>
	/// Set by SetButtons and read by UpdateLevels, so SetButtons must run before any chapter
	/// change.
	/// </summary>
	List<LevelPickerStatus>		_level_buttons;
	/// <summary>
	/// Local x of each boundary marker, captured once in Start; index i pairs with directions[i].
	/// </summary>
	List<float>					boundaries;
	/// <summary>
	/// Side and depth for each marker: a negative value means the page is below the marker's x, a
	/// magnitude of 2 switches chapters, and a magnitude of 1 only starts an outward push.
	/// </summary>
	List<int>					directions;
	/// <summary>
	/// Horizontal offset Move applies each frame; it is already scaled by frame time.
	/// </summary>
	float						_chapter_gesture_delta;
	/// <summary>
	/// Cleared at the end of every Move, so Drag has to be called each frame for the page to count
	/// as held.
	/// </summary>
	bool						_chapter_gesture_held;
	/// <summary>
	/// Zero, -1 after Next or 1 after Previous; ChangePanel clears it.
	/// </summary>
	int							_force_movement;

	const float					_gesture_strength					= 0.9f;
	const float					_gesture_max_speed					= 5000f;
	const float					_boundary_minimum_speed				= 2400f;
	const float					_chapter_back_max_speed				= 2400f;
	const float					_chapter_gesture_delta_elasticity	= 4.5f;
	const float					_chapter_back_elasticity			= 15f;
	const float					_chapter_back_distance_threshold	= 15f;
	const float					_chapter_back_speed_threshold		= 900f;

	public int CurrentChapterId { get; private set; }

	public void Start() {
		directions = new List<int> (new int[]{-2, -1, 2, 1});

		boundaries = new List<float> ();
		for (int i = 0; i < gameobject_boundaries.Count; ++i) {
			boundaries.Add(gameobject_boundaries[i].transform.localPosition.x);
		}

		UpdateNavigationArrows ();
	}

	public void Update() {
		int direction = CheckBoundaries ();//Direction of the blocking side
		int chapter_change = -(int)Mathf.Sign (direction);//Index offset of the destination chapter

		// && binds tighter than ||, so a forced move always enters. Otherwise the page must be
		// released and past a depth-1 marker, with its offset heading the same way and a valid
		// target chapter.
		if(_force_movement != 0 || (!_chapter_gesture_held) && Mathf.Abs(direction) == 1 && IsChangeValid(chapter_change) && Mathf.Sign(_chapter_gesture_delta) == Mathf.Sign(direction)) {
			// Keeps at least the minimum outward push speed while keeping any faster offset: at
			// smoothDeltaTime 0.02 the floor is 2400 × 0.02 = 48 units per frame.
			_chapter_gesture_delta = Mathf.Max(Mathf.Abs(direction * _boundary_minimum_speed * Time.smoothDeltaTime), Mathf.Abs(_chapter_gesture_delta)) * Mathf.Sign(direction);

			// Marking the page held makes Move apply this push instead of springing back.
			_chapter_gesture_held = true;
		}

		if(Mathf.Abs(direction) == 2 && IsChangeValid(chapter_change)) {
			ChangePanel(chapter_change);

			// Wraps the page to the marker on the opposite side. Direction -2 switches to the next
			// chapter and places the page at the x of the marker paired with 2, from where Move
			// springs it back to zero.
			transform.localPosition = new Vector3(boundaries[directions.IndexOf(-direction)], 0, 0);
		}

		Move ();
	}

	public void Drag(float p_drag_delta) {
		// Squares the drag while keeping its sign. A delta of 10 at smoothDeltaTime 0.02 gives 100
		// × 0.02 = 2, then 1.8 after the 0.9 strength, and the sum is clamped to ±5000 × 0.02 =
		// ±100.
		p_drag_delta = p_drag_delta * p_drag_delta * Mathf.Sign(p_drag_delta) * Time.smoothDeltaTime;
		_chapter_gesture_delta = Mathf.Clamp(_chapter_gesture_delta + p_drag_delta * _gesture_strength, -_gesture_max_speed * Time.smoothDeltaTime, _gesture_max_speed * Time.smoothDeltaTime);

		_chapter_gesture_held = true;
	}

	public void Next() {
		if (IsChangeValid (1)) {
			// A forced value of -1 makes CheckBoundaries report direction -1, which Update turns
			// into a chapter offset of +1.
			_force_movement = -1;
		}
	}

	public void Previous() {
		if (IsChangeValid (-1)) {
			_force_movement = 1;
		}
	}

	public void SetButtons(List<LevelPickerStatus> p_buttons) {
		_level_buttons = p_buttons;
	}

	public void UpdateLevels() {
		// Clamps a negative id to chapter 0. Each button's global level index is then chapter ×
		// levels-per-chapter + button index.
		CurrentChapterId = Mathf.Max(0, CurrentChapterId);

		int first_ufo_index = -1;

		for(int i = 0; i < _level_buttons.Count; ++i) {
			_level_buttons[i].SetStars(Memory.Instance.GetStars(CurrentChapterId * Memory.NB_LEVELS_PER_CHAPTER + i));
			_level_buttons[i].SetLocked(Memory.Instance.IsLocked(CurrentChapterId * Memory.NB_LEVELS_PER_CHAPTER + i));
			_level_buttons[i].SetUfoHighlight(Memory.Instance.LastLevelUnlocked == i + CurrentChapterId * Memory.NB_LEVELS_PER_CHAPTER);

			if(Memory.Instance.LastLevelUnlocked == i + CurrentChapterId * Memory.NB_LEVELS_PER_CHAPTER) {
				first_ufo_index = i;
			}

			// D3 pads the global index to three digits, so index 7 gives Button_Level_Pick#007.
			_level_buttons[i].gameObject.name = "Button_Level_Pick#" + (i + CurrentChapterId * Memory.NB_LEVELS_PER_CHAPTER).ToString("D3");
		}

		// If no level in this chapter is highlighted, the selection is reset to 0 only when the
		// chapter's first level is unlocked; otherwise it is left as it was.
		if(first_ufo_index == -1) {
			if(!Memory.Instance.IsLocked(CurrentChapterId * Memory.NB_LEVELS_PER_CHAPTER)) {//The player finished the game before
				MainMenuUIEventHandler.Instance.SelectedLevel = 0;
			}
		}
		else {
			MainMenuUIEventHandler.Instance.SelectedLevel = first_ufo_index;
		}
	}

	public void ChangePanel(int p_offset) {
		_force_movement = 0;

		CurrentChapterId += p_offset;

		// Invoke finds the method by its name string, so renaming UpdateChapterLabel silently
		// stops the label update. The text changes 0.25 s after the alpha tween below restarts.
		Invoke ("UpdateChapterLabel", 0.25f);

		UpdateNavigationArrows ();
		UpdateLevels ();

		MainMenuUIEventHandler.Instance.chapter_label_alpha.ResetToBeginning ();
		MainMenuUIEventHandler.Instance.chapter_label_alpha.PlayForward ();
	}

	private void UpdateChapterLabel() {
		// Shows the chapter one-based with two digits: id 0 gives 01.
		chapter_label.text = TextManager.GetText ("res_chapter") + " " + (CurrentChapterId + 1).ToString ("D2");
	}

	private int CheckBoundaries() {
		int direction = 0;

		for (int i = 0; i < boundaries.Count; ++i) {
			// Markers are tested in list order and the first hit wins. Negative directions fire
			// when x is below the marker, positive ones when x is above it.
			if(directions[i] < 0 ? transform.localPosition.x < boundaries[i] : transform.localPosition.x > boundaries[i]) {
				direction = directions[i];
				break;
			}
		}

		// When the page is inside all markers, a forced move reports depth 1 in its own direction
		// so that Update starts the push.
		if(direction == 0) {
			if(_force_movement == Mathf.Sign(1)) {
				return directions[3];
			}
			else if(_force_movement == Mathf.Sign(-1)) {
				return directions[1];
			}
		}

		return direction;
	}

	private void Move() {
		if(_chapter_gesture_held) {
			transform.localPosition += new Vector3(_chapter_gesture_delta, 0, 0);
			_chapter_gesture_delta = Mathf.Lerp(_chapter_gesture_delta, 0, _chapter_gesture_delta_elasticity * Time.smoothDeltaTime);
		}
		else {
			// The page snaps to rest only when it is both slow (under 900 × smoothDeltaTime) and
			// within 15 units of the origin. Otherwise the offset eases toward -x, limited to 2400
			// × smoothDeltaTime, at a factor of 15 × smoothDeltaTime.
			if(Mathf.Abs(_chapter_gesture_delta) < _chapter_back_speed_threshold * Time.smoothDeltaTime && transform.localPosition.magnitude < _chapter_back_distance_threshold) {
				transform.localPosition = Vector3.zero;
				_chapter_gesture_delta = 0;
			}
			else {
				_chapter_gesture_delta = Mathf.Lerp(_chapter_gesture_delta, Mathf.Clamp(-transform.localPosition.x, -_chapter_back_max_speed * Time.smoothDeltaTime, _chapter_back_max_speed * Time.smoothDeltaTime), _chapter_back_elasticity * Time.smoothDeltaTime);
				transform.localPosition += new Vector3(_chapter_gesture_delta, 0, 0);
			}
		}

		_chapter_gesture_held = false;
	}

	private bool IsChangeValid(int p_offset) {
		// Valid chapter ids run from 0 to NB_CHAPTERS - 1.
		return (CurrentChapterId + p_offset >= 0) && (CurrentChapterId + p_offset < Memory.NB_CHAPTERS);
	}

	private void UpdateNavigationArrows() {
		// Element 0 is the previous-chapter arrow and element 1 is the next-chapter arrow.
		gameobject_navigation_arrows [0].SetActive (IsChangeValid (-1));
		gameobject_navigation_arrows [1].SetActive (IsChangeValid (1));
	}
}
