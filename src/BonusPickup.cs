using UnityEngine;

/// <summary>
/// Pooled bonus pickup: shows its type's sprite and appears at a random point of the track.
/// </summary>
public class BonusPickup : PoolGameObject {
	private BonusHandler.BONUS_TYPE _type;

	public BonusHandler.BONUS_TYPE Type {
		get { return _type; }
		set {
			_type = value;
			GetComponentsInChildren<SpriteRenderer>(true)[0].sprite = TextureLoader.Instance.GetBonusPickupSprite(value);
		}
	}

	public override void Initialize() {
		base.Initialize();
		transform.position = Spline.Instance.CurrentRageSpline.GetPosition(Random.Range(0f, 1f));
	}
}
