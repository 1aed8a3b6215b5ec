using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A sprite of the scenery, by its name in TextureLoader.decoration_sprites, and where it stands.
/// </summary>
public class Decoration {
	public const string FOLDER_NAME = "Decorations";   // Scene object holding the laid out decorations

	[JsonPrimitive]
	public string SpriteName;
	[JsonPrimitive]
	public Vector3 Position;

	public Decoration() { }

	public Decoration(string p_sprite_name, Vector3 p_position) {
		SpriteName = p_sprite_name;
		Position = p_position;
	}

	public static List<Decoration> GetAll() {
		List<Decoration> decorations = new List<Decoration>();
		foreach (SpriteRenderer decoration_renderer in GameObject.Find(FOLDER_NAME).GetComponentsInChildren<SpriteRenderer>()) {
			decorations.Add(new Decoration(decoration_renderer.sprite.name, decoration_renderer.transform.position));
		}
		return decorations;
	}
}
