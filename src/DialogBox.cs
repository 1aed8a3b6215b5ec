/*
 * Animates an NGUI dialog box that opens by fading in at MIN_HEIGHT and then growing its
 * background sprite to a computed height, and closes by running the same curve backwards. Callers
 * set type, which picks the visible buttons, and the title and content texts, then call open,
 * which derives finalHeight from the shown texts. Update advances a 0-to-1 progress value _f on
 * unscaled time and repositions the buttons from offsets cached in Awake. isFinished reports a
 * completed show or hide once. On enable and on each type change, BoxColliders under 2D-event UI
 * cameras are swapped for 2D triggers.
 */
using UnityEngine;

public class DialogBox : MonoBehaviour {
	
	#region OPENING/CLOSING
	
	/// <summary>
	/// Extra upward shift added to the stars' position in setChildPos, so at MIN_HEIGHT they sit
	/// 110 above where Awake found them.
	/// </summary>
	private float _starsDecal_offset = 110f;
	
	/// <summary>
	/// SHOW and HIDE make Update animate _f; NONE makes Update return at once.
	/// </summary>
	private const	int		STATE_NONE		=   0;
	private const	int		STATE_SHOW		=   1;
	private const	int		STATE_HIDE		=   2;
	/// <summary>
	/// Height the sprite starts from when opening and shrinks back to when closing; the constant
	/// 150 in Awake is half of it.
	/// </summary>
	private const	int		MIN_HEIGHT		= 300;
	private const	int		LABEL_DECAL		= 0;
	private const	int		MARGIN_BOTTOM	= 24;
	/// <summary>
	/// Fraction of _f spent fading: alpha is _f * 5, reaching 1 at 0.2, after which the height
	/// grows.
	/// </summary>
	private const	float	ALPHA_OPEN		= 0.2f;
	/// <summary>
	/// Progress per unscaled second: showing takes 1 / 2 = 0.5 s and hiding 1 / 2.5 = 0.4 s, plus
	/// any delay.
	/// </summary>
	private const	float	SPEED_SHOW		= 2.0f;
	private const	float	SPEED_HIDE		= 2.5f;

	public UIPanel panel;

	public UIScrollView view;
	public UILabel		title;
	public UISprite		separator;
	public UILabel		label;
	public UISprite		sprite;

	public UISprite closeBtn;
	public UISprite promptBtn;
	public UISprite validBtn;
	public UISprite	askBtn;
	public UISprite	stars;
	public UISprite	newsBtn;

	/// <summary>
	/// Indexed by position: setPromptTexts uses 1 and 2, validText 3 and noAskText 4, so all of
	/// them need at least five entries; setActivated skips null entries.
	/// </summary>
	public DialogButton[] buttons;
	
	public GameObject labelCollider2D;
	
	public UITexture backgroundTexture;

	/// <summary>
	/// Target sprite height, computed by open and capped at maxHeight; the contentText setter
	/// compares against the value left by the previous open.
	/// </summary>
	[HideInInspector] public	int		finalHeight;
	/// <summary>
	/// When true, opening keeps the sprite opaque and fades only the buttons, and a finished hide
	/// leaves the object active; a completed show resets it to false.
	/// </summary>
	[HideInInspector] public	bool	hasValid;
	/// <summary>
	/// Read only when type becomes TYPE_ASK4RATE, to decide whether askBtn is shown.
	/// </summary>
	[HideInInspector] public	bool	isFirstAskForRate = true;
	
	private			bool		_finished;
	private			bool		_showSound;
	private			bool		_hideSound;
	
	
	private			int 	_state;
	/// <summary>
	/// Animation progress from 0 (transparent, MIN_HEIGHT) to 1 (fully open at finalHeight).
	/// </summary>
	private			float	_f;
	private			float	_delay;
	/// <summary>
	/// Offsets from the sprite's top or bottom edge, taken in Awake, that setChildPos uses to keep
	/// each control at the same distance from that edge as the height changes.
	/// </summary>
	private			float	_closeDecal;
	private			float	_promptDecal;
	private			float	_validDecal;
	private			float	_labelDecal;
	private			float	_askDecal;
	private			float	_starsDecal;
	private			float	_newsDecal;
	private 		Vector3 _closePos;
	private			Vector3 _promptPos;
	private			Vector3 _validPos;
	private			Vector3	_askPos;
	private			Vector3	_starsPos;
	private			Vector3	_newsPos;
	private 		DialogType _type;
	private			BoxCollider		_collider;
	private			BoxCollider2D	_collider2D;
	
	
	/// <summary>
	/// Set by open; cleared only when a hide finishes with hasValid false.
	/// </summary>
	public bool ACTIVE;
	
	public int maxHeight = 800;
	
	/// <summary>
	/// Since 150 is half of MIN_HEIGHT, each decal makes setChildPos at height 300 put the control
	/// back where it was authored: close and stars measure from the top edge (150 - y), the others
	/// from the bottom (150 + y).
	/// </summary>
	void Awake() {
		_collider		= label.gameObject.GetComponent<BoxCollider>();
		_collider2D		= labelCollider2D.gameObject.GetComponent<BoxCollider2D>();
		
		_closePos 		= closeBtn.transform.localPosition;
		_closeDecal 	= 150 - _closePos.y;
		_promptPos 		= promptBtn.transform.localPosition;
		_promptDecal 	= 150 + _promptPos.y;
		_validPos 		= validBtn.transform.localPosition;
		_validDecal 	= 150 + _validPos.y;
		_askPos			= askBtn.transform.localPosition;
		_askDecal		= 150 + _askPos.y;
		_starsPos		= stars.transform.localPosition;
		_starsDecal		= 150 - _starsPos.y;
		_newsPos		= newsBtn.transform.localPosition;
		_newsDecal		= 150 + _newsPos.y;
	}
	
	void OnEnable () {
		// when we switch between using 2D and 3D Collider, we update the settings
		switchTo2DColliders();
	}

	void Update() {
		if( _state == STATE_NONE ) { return; }

		// The delay given to open or close postpones the animation without changing _f; unscaled
		// time keeps it running while Time.timeScale is 0.
		if( _delay > 0 ) {
			_delay -= Time.unscaledDeltaTime;
			return;
		}
		
		if( _state == STATE_SHOW ) {
			_f += SPEED_SHOW * Time.unscaledDeltaTime;
			if( _f >= 1 ) {
				_f = 1;
				_state = STATE_NONE;
				hasValid = false;
				_finished = true;
				// Buttons are activated only once the box is fully open; close deactivates them
				// before hiding starts.
				activate();
			}
			
			if( !_showSound ) {
				_showSound = true;
			}
			
		} else {
			_f -= SPEED_HIDE * Time.unscaledDeltaTime;
			if( _f <= 0 ) {
				_f = 0;
				_state = STATE_NONE;
				_finished = true;
				
				// With hasValid set the object stays active, so in the fade branch only the
				// buttons fade out while the sprite remains.
				if( !hasValid ) {
					gameObject.SetActive(false);
					ACTIVE = false;
				}
			}

			if( !_hideSound ) {
				_hideSound = true;
			}
		}
		
		// Fade phase, height left as it is: e.g. _f = 0.1 gives alpha 0.5 and background alpha
		// 0.25.
		if( _f < ALPHA_OPEN ) {
			float alpha = _f * 5;

			if( hasValid ) {
				setButtonsAlpha(alpha);
			} else {
				sprite.alpha = alpha;
			}

			backgroundTexture.alpha	= alpha / 2;
			setChildPos(sprite.height);
		} else {
			float speed = 1.25f;
			
			sprite.alpha = 1;
			setButtonsAlpha(1);
			// (_f - 0.2) * 1.25 maps 0.2..1 onto 0..1; e.g. _f = 0.6 gives ease(0.5) = 0.5, so
			// with finalHeight 700 the height is 300 + 0.5 * 400 = 500.
			sprite.height = (int) Mathf.Lerp(MIN_HEIGHT, finalHeight, ease((_f - ALPHA_OPEN) * speed));
			setChildPos(sprite.height);
		}
	}
	
	/// <summary>
	/// False during a hide even though the object is still active.
	/// </summary>
	public bool isVisible() {
		return gameObject.activeSelf && (_state != STATE_HIDE);
	}
	
	/// <summary>
	/// The flag is cleared on read, so a polling caller sees true a single time per completed show
	/// or hide.
	/// </summary>
	public bool isFinished() {
		if( _finished ) {
			_finished = false;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Changing type toggles which controls are active, with unknown values handled like TYPE_NONE,
	/// then reconverts colliders; assigning the current value returns early and does neither.
	/// </summary>
	public DialogType type {
		get { return _type; }
		
		set {
			if( _type == value ) { return; }
			_type = value;
			
			switch( _type ) {
				case DialogType.TYPE_NONE:
				default:
					closeBtn.gameObject.SetActive(false);
					promptBtn.gameObject.SetActive(false);
					validBtn.gameObject.SetActive(false);
					newsBtn.gameObject.SetActive(false);
					askBtn.gameObject.SetActive(false);
					stars.gameObject.SetActive(false);
				break;
				
				case DialogType.TYPE_CLOSE:
					closeBtn.gameObject.SetActive(true);
					promptBtn.gameObject.SetActive(false);
					validBtn.gameObject.SetActive(false);
					newsBtn.gameObject.SetActive(false);
					askBtn.gameObject.SetActive(false);
					stars.gameObject.SetActive(false);
				break;
				
				case DialogType.TYPE_PROMPT:
					closeBtn.gameObject.SetActive(false);
					promptBtn.gameObject.SetActive(true);
					validBtn.gameObject.SetActive(false);
					newsBtn.gameObject.SetActive(false);
					askBtn.gameObject.SetActive(false);
					stars.gameObject.SetActive(false);
				break;
				
				case DialogType.TYPE_VALID:
					closeBtn.gameObject.SetActive(false);
					promptBtn.gameObject.SetActive(false);
					validBtn.gameObject.SetActive(true);
					newsBtn.gameObject.SetActive(false);
					askBtn.gameObject.SetActive(false);
					stars.gameObject.SetActive(false);
					decalValid(false);
				break;
				
				case DialogType.TYPE_ASK4RATE:
					closeBtn.gameObject.SetActive(false);
					promptBtn.gameObject.SetActive(true);
					validBtn.gameObject.SetActive(false);
					newsBtn.gameObject.SetActive(false);
					// Evaluated when the type is assigned, so changing isFirstAskForRate
					// afterwards has no effect until type changes.
					askBtn.gameObject.SetActive(isFirstAskForRate);
					stars.gameObject.SetActive(true);
				break;
				
				case DialogType.TYPE_ABOUT:
					closeBtn.gameObject.SetActive(true);
					promptBtn.gameObject.SetActive(false);
					validBtn.gameObject.SetActive(true);
					newsBtn.gameObject.SetActive(true);
					askBtn.gameObject.SetActive(false);
					stars.gameObject.SetActive(false);
					decalValid(true);
				break;
			}
			
			switchTo2DColliders();
		}
	}
	
	/// <summary>
	/// Also writes _validPos.x because setChildPos rebuilds validBtn's position from _validPos on
	/// every animation frame; TYPE_ABOUT shifts it to x 56, TYPE_VALID puts it at x 0.
	/// </summary>
	private void decalValid(bool decal) {
		Vector3 pos = validBtn.transform.localPosition;
		pos.x = decal ? 56 : 0;
		_validPos.x = pos.x;
		validBtn.transform.localPosition = pos;
	}
	
	#endregion
	
	#region PUBLIC_PUBLIC_PUBLIC
	
	/// <summary>
	/// Non-empty text shows the title and moves the separator down by the title's height; null or
	/// empty hides it. open adds title.height to finalHeight only while the title is active.
	/// </summary>
	public string titleText {
		get { return title.text; }
		
		set {
			if( !string.IsNullOrEmpty(value) ) {
				title.gameObject.SetActive(true);
				title.text = value;
				
				_labelDecal = LABEL_DECAL;
				
				Vector2 size = title.printedSize;
				Vector3 sepPos = Vector3.zero;
				sepPos.y = -title.height;
				separator.transform.localPosition = sepPos;
			}
			else {
				title.gameObject.SetActive(false);
				_labelDecal = 0;
			}
		}
	}
	
	public string contentText {
		get { return label.text; }
		
		set {
			if( !string.IsNullOrEmpty(value) ) {
				label.gameObject.SetActive(true);
				label.text = value;
				
				
				
				Vector2 size = label.printedSize;
				// Uses finalHeight from the last open, 0 before the first. E.g. finalHeight 800
				// and label 600: 600 > 500, so both colliders are enabled and sized around the
				// text.
				if(label.height + _labelDecal > finalHeight -MIN_HEIGHT) {
					_collider.enabled 	= true;
					_collider2D.enabled	= true;
					
					resizeCollider();
				}
				else {
					_collider.enabled = false;
					_collider2D.enabled	= false;
				}
			}
			else {
				label.gameObject.SetActive(false);
				_collider.enabled = false;
				_collider2D.enabled	= false;
			}
		}
	}
	
	public void setPromptTexts(string yesString, string noString) {
		buttons[1].setLabel(yesString);
		buttons[2].setLabel(noString);
	}
	
	public string validText {
		set { buttons[3].setLabel(value); }
	}
	
	public string noAskText {
		set { buttons[4].setLabel(value); }
	}
	
	/// <summary>
	/// Only hides the two labels; texts, _labelDecal and collider states stay, and the next open
	/// keeps the previous finalHeight because neither label is active.
	/// </summary>
	public void clearTexts() {
		title.gameObject.SetActive(false);
		label.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Objects with no UICamera for their layer, those under 3D event cameras and the label's own
	/// _collider are left alone; converted objects no longer have a BoxCollider, so repeat calls
	/// skip them.
	/// </summary>
	private void switchTo2DColliders() {
		BoxCollider[] colliders = NGUITools.FindActive<BoxCollider>();
		
		foreach(BoxCollider collider in colliders) {
			
			GameObject go = collider.gameObject;
			
			UICamera cam = UICamera.FindCameraForLayer(go.layer);
			if(null == cam) {
				continue;
			}
			
			if (cam.eventType == UICamera.EventType.World_3D) {
				continue;
			}
			
			if (cam.eventType == UICamera.EventType.UI_3D) {
				continue;
			}
			
			if( collider == _collider ) {
				continue;
			}

			// Read before the immediate destroy; the 2D offset keeps only x and y of the centre.
			Vector3 center = collider.center;
			Vector3 size = collider.size;
			
			NGUITools.DestroyImmediate(collider);
			
			BoxCollider2D collider2D = go.AddComponent<BoxCollider2D>();
			collider2D.size = size;
			collider2D.offset = center;
			collider2D.isTrigger = true;
			
			NGUITools.SetDirty(go);
			
			// Once a collider is converted, any Rigidbody on the enclosing UIPanel is removed.
			UIPanel panel = NGUITools.FindInParents<UIPanel>(go);
			
			if(panel != null && panel.GetComponent<Rigidbody>() != null) {
				NGUITools.Destroy(panel.GetComponent<Rigidbody>());
			}
		}
	}
	
	public void open() {
		open(0);
	}
	
	/// <summary>
	/// Ignored while already showing, but allowed during a hide, which restarts from _f = 0.
	/// </summary>
	public void open(float delay) {
		
		if( _state == STATE_SHOW ) { return; }
		
		ACTIVE = true;
		
		gameObject.SetActive(true);
		// With hasValid the sprite starts opaque and the buttons transparent, otherwise the
		// reverse; the transparent side fades in during the first 0.2.
		sprite.alpha = hasValid ? 1 : 0;
		sprite.height = MIN_HEIGHT;
		
		_finished = false;
		_showSound = false;
		
		_f = 0;
		_delay = delay;
		_state = STATE_SHOW;
		
		setButtonsAlpha(hasValid ? 0 : 1);
		
		view.ResetPosition();
		
		// Recomputed only when a title or label is shown. E.g. label 420, title 60, TYPE_CLOSE:
		// 420 + 0 + 60 + 24 = 504; a label of 900 gives 984, capped to 800. Labels under 300 count
		// as 300.
		if( title.gameObject.activeSelf || label.gameObject.activeSelf ) {
			finalHeight = (int) (Mathf.Max(label.height, MIN_HEIGHT) + _labelDecal);
			
			if( title.gameObject.activeSelf ) {
				finalHeight += title.height;
			}
			
			// TYPE_NONE shows no buttons, so the panel's vertical clip softness replaces the
			// bottom margin.
			finalHeight += type != DialogType.TYPE_NONE ? MARGIN_BOTTOM : (int) panel.clipSoftness.y;
			
			if( finalHeight > maxHeight ) {
				finalHeight = maxHeight;
			}
		}
	}
	
	public void close() {
		close(0);
	}
	
	/// <summary>
	/// Ignored while already hiding. Buttons are deactivated at once, and hiding always starts from
	/// _f = 1 even if a show was under way.
	/// </summary>
	public void close(float delay) {
		
		if( _state == STATE_HIDE ) { return; }
		deactivate();
		
		_finished = false;
		_hideSound = false;
		
		_f = 1;
		_delay = delay;
		_state = STATE_HIDE;
	}
	
	/// <summary>
	/// y is half the given height. E.g. height 500: y = 250, so the close button moves up 100 from
	/// its authored position and the prompt button down 100.
	/// </summary>
	public void setChildPos(int height) {
		Vector3 pos;
		float y = (float) height / 2;
		
		Vector4 baseClipRegion = panel.baseClipRegion;
		view.movement = UIScrollView.Movement.Vertical;
		
		pos		= title.transform.localPosition;
		// Pinned at half the clip region's height less half its vertical softness, whatever the
		// sprite height.
		pos.y	= (baseClipRegion.w - panel.clipSoftness.y)/2;
		title.transform.localPosition = pos;
		
		pos		= label.transform.localPosition;
		label.transform.localPosition = pos;
		
		pos		= _closePos;
		pos.y	= y - _closeDecal;
		closeBtn.transform.localPosition = pos;
		
		pos		= _promptPos;
		pos.y	= _promptDecal - y;
		promptBtn.transform.localPosition = pos;
		
		pos		= _validPos;
		pos.y	= _validDecal - y;
		validBtn.transform.localPosition = pos;
		
		pos		= _askPos;
		pos.y	= _askDecal - y;
		askBtn.transform.localPosition = pos;
		
		pos		= _starsPos;
		pos.y	= y - _starsDecal + _starsDecal_offset;
		stars.transform.localPosition = pos;
		
		pos		= _newsPos;
		pos.y	= _newsDecal - y;
		newsBtn.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Covers close, prompt, valid and ask only; newsBtn and stars keep their own alpha.
	/// </summary>
	private void setButtonsAlpha(float alpha) {
		closeBtn.alpha	 = alpha;
		promptBtn.alpha = alpha;
		validBtn.alpha	 = alpha;
		askBtn.alpha	= alpha;
	}
	
	/// <summary>
	/// Both colliders are 500 wide and cover title plus label. E.g. label 600, title 60: height
	/// 660, centre y (60 - 600) / 2 = -270, spanning -600 to +60. title.height counts even while
	/// the title is hidden.
	/// </summary>
	private void resizeCollider() {
		_collider.size = new Vector3(500, label.height + _labelDecal + title.height , 1);
		_collider2D.size = new Vector3(500, label.height + _labelDecal + title.height , 1);
		
		Vector3 center	= _collider.center;
		center.y		= (_labelDecal + title.height - label.height)/2;
		_collider.center = center;
		_collider2D.offset = center;
	}
	
	public void activate() {
		setActivated(true);
	}
	
	public void deactivate() {
		setActivated(false);
	}
	
	public void setActivated(bool active) {
		foreach( DialogButton b in buttons ) {
			if( b == null ) { continue; }
			b.setActivated(active);
		}
	}
	
	#endregion
	#region STATIC
	
	public static float ease(float f) {
		return ease(f, 0, 1, 1);
	}
	
	/// <summary>
	/// Quadratic ease-in-out of t over duration d from b to b + c. E.g. ease(0.25) = 0.5 * 0.5 *
	/// 0.5 = 0.125; ease(0.75): t = 1.5, then 0.5, tc = 0.5 * -1.5 = -0.75, result -0.5 * -1.75 =
	/// 0.875.
	/// </summary>
	public static float ease(float t, float b , float c, float d) {
		float ts;
		float tc;
		
		if ((t /= (d/2)) < 1) {
			return c / 2 * t * t + b;			
		}
		
		t--;
		ts = t - 2;
		tc = t * ts;
		
		return (-c/2) * ((tc) - 1) + b;
	}
	
	#endregion
	
	#region ENUM
	
	/// <summary>
	/// Chosen through the type property, which maps each value to its set of visible controls.
	/// </summary>
	public enum DialogType {
		TYPE_NONE   = 0,
		TYPE_CLOSE  = 1,
		TYPE_PROMPT = 2,
		TYPE_VALID  = 3,
		TYPE_ASK4RATE = 4,
		TYPE_ABOUT = 5
	}
	#endregion
}
