using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using LOM;

/// <summary>
/// Abstract class defining the UI event handler.
/// </summary>
public abstract class UIEventHandler : MonoBehaviour {
	
#region TYPE

	protected enum CLICK_TYPE {
		NONE,
		BACK,
		MORE_GAMES,
		PLAY, PLAY_NORMAL, PLAY_ARCADE,
		SETTINGS, FACEBOOK, GAMECENTER, GOOGLE_CLOSE, GOOGLE_CONNECTION,
        GOOGLE_LEADERBOARDS, GOOGLE_ACHIEVEMENTS, GOTD, SHARE,
		LEVEL_PICK, LEVEL_START, NEXT_CHAPTER, PREVIOUS_CHAPTER,
		ABOUT, CLOSE_ABOUT, REMOVE_ADS, RESTORE_PURCHASES,NEWS,
		QUIT_YES, QUIT_NO, PAUSE, RESUME, RESTART, NEXT_LEVEL,
		HOME_LEVEL_SELECT, HOME_MAIN_MENU, NEXT_TUT, 
		NEWSLETTER, PRIVACY_POLICY, OTHER_GAMES,
	}

	protected enum SOUND_TYPE {
		NONE, CLICK, LEVEL, PAUSE, NEXT_PAGE, BACK,
	}

#endregion

	protected const int _id_digits = 2;
	protected const float _delay_between_elements_slide = 0.075f;
	protected const float _delay_between_elements_right_slide = 0.000f;
	protected const string _field_panel_base_name = "panel_";
	protected const string _button_base_name = "Button_";
	protected const string _toggle_base_name = "Toggle_";
	protected const string _panel_base_name = "Panel_";

	/// <summary>
	/// The panel groups. Group when panel are linked together, only one panel can slide in for a group.
	/// </summary>
	private List<List<TransitionWidget>> _panel_groups;
    /// <summary>
    /// While this is true, the Escape key does not trigger Back.
    /// </summary>
    public bool mmusiaIsOpen = false;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start () {
		InitGroupPanels();
	}

    private void MMUSIAListOpen() {
        PluginScript.Instance.hidePub();
        mmusiaIsOpen = true;
    }
    private void MMUSIAListClose() {
        mmusiaIsOpen = false;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update() {
        // Escape is the Android back button, so it runs the same Back logic as the on-screen back
        // button.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (mmusiaIsOpen) {
                return;
            }
            Back();
        }
    }

	/// <summary>
	/// Clicks a gameobject.
	/// </summary>
	public void ClickGameobject (GameObject p_object) {
		// A button name like "Button_Level_Pick#007" becomes "LEVEL_PICK", which must equal a
		// CLICK_TYPE name exactly; anything else falls back to NONE.
		string name = p_object.name.Replace(_button_base_name, string.Empty).ToUpper().Split('#')[0];
		CLICK_TYPE type = CLICK_TYPE.NONE;
		for (int i = 0; i < Enum.GetNames(typeof(CLICK_TYPE)).Length; ++i) {
			if (name.Equals(Enum.GetNames(typeof(CLICK_TYPE))[i])) {
				// The cast uses the name's position, which equals the enum value only because
				// CLICK_TYPE has no explicit values.
				type = (CLICK_TYPE)i;
				break;
			}
		}
		if (type == CLICK_TYPE.NONE) {
			Debug.Log ("Could not find ClickGameobject Type for button " + name);
		}

		int id = -1;
		// The id is kept only when the name has exactly one "#"; if the suffix does not parse,
		// TryParse leaves it at 0, not -1.
		if (p_object.name.Split('#').Length == 2) {
            int.TryParse (p_object.name.Split('#')[1], out id);
		}
		
		Click (type, id);
	}

    /// <summary>
    /// Play the specified sound type.
    /// </summary>
    protected void PlaySFX(SOUND_TYPE p_type) {
        switch (p_type) {
            case SOUND_TYPE.NONE:
                break;
            case SOUND_TYPE.CLICK:
                SoundManager.Instance.PlaySound("sfx_menu_click",1f, 1);
                break;
            case SOUND_TYPE.LEVEL:
                SoundManager.Instance.PlaySound("sfx_menu_level", 1f, 2);
                break;
            case SOUND_TYPE.PAUSE:
                SoundManager.Instance.PlaySound("sfx_ingame_pause");
                break;
            case SOUND_TYPE.NEXT_PAGE:
                SoundManager.Instance.PlaySound("sfx_menu_next_page");
                break;
            case SOUND_TYPE.BACK:
                SoundManager.Instance.PlaySound("sfx_menu_back");
                break;
        }
    }

    /// <summary>
    /// Init all the sliding panelswith their group.
    /// </summary>
    protected void InitGroupPanels() {
		_panel_groups = new List<List<TransitionWidget>>();
		// Only public instance fields are found by GetFields, so panel fields must be public and
		// named with the "panel_" prefix to join a group.
		foreach (FieldInfo item in this.GetType().GetFields()) {
			if (item.FieldType == typeof(TransitionWidget) && item.Name.StartsWith(_field_panel_base_name)) {
				int id = -1;
                TransitionWidget panel = item.GetValue(this) as TransitionWidget;
                // Each panel is activated before grouping so its GameObject is live for the later
                // ComeIn and Leave calls.
                panel.gameObject.SetActive(true);
				
				// The group id comes from the first two characters after "Panel_" in the
				// GameObject name, e.g. "Panel_01Settings" goes to group 1; a name shorter than
				// two characters there makes Substring throw.
				if (int.TryParse(panel.name.Replace(_panel_base_name, string.Empty).Substring(0, _id_digits), out id)) {
					// Only one new group is added per panel, so ids must first appear in ascending
					// order without gaps, or the index below is out of range.
					if (id >= _panel_groups.Count) {
						_panel_groups.Add (new List<TransitionWidget>());
					}
                    _panel_groups[id].Add(panel);
				} else {
                    Debug.Log("Could not find group id for gameobject panel " + panel.name + " of field " + item.Name);
				}
			}
		}
	}
	
	/// <summary>
	/// Bring in or out a sliding panel.
	/// </summary>
	/// <param name="p_panel">Panel.</param>
	/// <param name="p_in">if true, bring in.</param>
	protected void BringSlidingPanel(TransitionWidget p_panel, bool p_in = true) {
		if (p_in) {
			p_panel.ComeIn();
		} else {
			p_panel.Leave();
		}
	}
	
	/// <summary>
	/// Bring in or out sliding panels with a delay between each.
	/// </summary>
	/// <param name="p_panels">Panels.</param>
	/// <param name="p_in">if true, bring in.</param>
	/// <param name="p_delay_between_panels">Delay in seconds between each panels.</param>
	/// <param name="p_global_delay">Global delay in seconds.</param>
	protected void BringSlidingPanels(List<TransitionWidget> p_panels, bool p_in, float p_delay_between_panels, float p_global_delay, bool p_order) {
		for (int i = 0; i < p_panels.Count; ++i) {
            // When p_order is false the list is walked from the end, so the last panel moves
            // first.
            TransitionWidget panel = p_order ? p_panels[i] : p_panels[p_panels.Count - 1 - i];

			if (p_in) {
				// The delay grows with the index, e.g. 0.075 s between panels plus 0.5 s global
				// delay starts the third panel at 0.65 s.
				EventTimer.CreateTimer(p_delay_between_panels * i + p_global_delay, 0, true, false, panel.ComeIn);
			} else {
				EventTimer.CreateTimer(p_delay_between_panels * i + p_global_delay, 0, true, false, panel.Leave);
			}
		}
	}

    /// <summary>
    /// Bring in a panel and bring off every other panel of the same group.
    /// </summary>
    /// <param name="p_panel_to_bring">Panel to bring in.</param>
    protected void BringSlidingPanelFromGroup(TransitionWidget p_panel_to_bring) {
		// The requested panel comes in before its siblings leave; a panel outside any group still
		// comes in and only a log is written.
		BringSlidingPanel(p_panel_to_bring, true);
		List<TransitionWidget> group = FindGroup (p_panel_to_bring);
		if (group != null) {
			for (int i = 0; i < group.Count; ++i) {
				if (group[i] != p_panel_to_bring) {
					BringSlidingPanel(group[i], false);
				}
			}
		} else {
            Debug.Log("Could not find group for panel " + p_panel_to_bring.name);
		}
	}

    /// <summary>
    /// Bring in or outa ll panel of a group.
    /// </summary>
    protected void BringAllSlidingPanelOfGroup(TransitionWidget p_panel_group, bool p_in) {
		List<TransitionWidget> group = FindGroup (p_panel_group);
		if (group != null) {
			for (int i = 0; i < group.Count; ++i) {
				BringSlidingPanel(group[i], p_in);
			}
		} else {
            Debug.Log("Could not find group for panel " + p_panel_group.name);
		}
	}
	
	/// <summary>
	/// Finds the group of a panel.
	/// </summary>
	/// <returns>The group.</returns>
	/// <param name="p_panel">Panel.</param>
	protected List<TransitionWidget> FindGroup(TransitionWidget p_panel) {
		// Before InitGroupPanels has run, every panel counts as having no group.
		if (_panel_groups == null) {
			return null;
		}
		for (int i = 0; i < _panel_groups.Count; ++i) {
			if(_panel_groups[i].Contains(p_panel) ) {
				return _panel_groups[i];
			}
		}
		return null;
	}

    public abstract void ToggleGameobject(GameObject p_object);
    protected abstract void Click(CLICK_TYPE p_type, int p_id = -1);
    protected abstract void Back();
}
