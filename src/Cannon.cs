using UnityEngine;

/// <summary>
/// Holds the bonus loaded for the next shot and shows it on the cannon.
/// </summary>
public class Cannon : MonoBehaviour {
	public SpriteRenderer bonus_renderer;           // Shows the loaded bonus

	private static Cannon _instance = null;
	public static Cannon Instance { get { return _instance; } }

	public BonusHandler.BONUS_TYPE LoadedBonus { get; private set; }

	public void Awake() {
		_instance = this;
	}

	public void LoadBonus(BonusHandler.BONUS_TYPE p_type) {
		LoadedBonus = p_type;
		bonus_renderer.sprite = TextureLoader.Instance.GetBonusPickupSprite(p_type);
	}
}
