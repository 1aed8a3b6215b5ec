using UnityEngine;
using SpriteFilter = System.Func<UnityEngine.Sprite,bool>;
using System.Collections.Generic;

/// <summary>
/// Awake also runs in the editor, so Instance is set there too.
/// </summary>
[ExecuteInEditMode] // Make class work both in game and in editor
public class TextureLoader : MonoBehaviour {
	public Sprite base_sprite;                      // Sprite for the base level game object
	public Sprite random_sprite;                    // Sprite for the random level game object
	public Sprite bomb_sprite;                      // Sprite for the bomb level game object
	public Sprite missile_sprite;                   // Sprite for the missile level game object
	public Texture base_texture;                    // Texture for the base level game object
	public List<Sprite> eye_blink;                  // Animation for eye blink
	public List<Sprite> eye_blink_animal;           // Animation for animal eye blink
	public List<Color> textures_colors;             // List of colors for the textures
	public int nb_colors;                           // Number of colors available for random picking
	public List<Color> colors;                      // List of colors for the elements, by index
	public List<string> labels;                     // Labels for the elements, by index
	public List<Sprite> bonus_sprites;              // Sprites for the bonuses, by index
	public List<Sprite> decoration_sprites;         // Sprites for the decorations, by sprite name
	public List<Texture> editor_textures;            // Key textures for the editor elements, by index
	public List<Texture2D> editor_bubble_textures;  // Textures for the editor bubbles
	public GameObject animated_camel;               // Animated Camel
	public GameObject animated_vulture;             // Animated Vulture
	public GameObject animated_sign_l;              // Animated left-pointing Sign
	public GameObject animated_sign_r;              // Animated right-pointing Sign


	/*==================================
	=            Singleton            =
	==================================*/
	
	private static TextureLoader _instance = null;
	public static TextureLoader Instance { get { return _instance; } }
	
	public void Init(){
		_instance = this;
	}
	
	/// <summary>
	/// Instance refers to whichever TextureLoader woke last.
	/// </summary>
	public void Awake(){
		Init();
	}
	
	/*-----  End of Singleton  ------*/
	


	/*===========================================
	=            General Accessors            =
	===========================================*/
	
	// Gets the label for any key
	public string GetLabel(int p_color_type) {
		// -1 maps to the last label, so the labels list keeps one extra entry after all colour
		// labels.
		if (p_color_type == -1) return labels[labels.Count - 1];
		return labels[p_color_type];
	}
	
	// Gets the sprite for any bonus
	public Sprite GetBonusPickupSprite(BonusHandler.BONUS_TYPE p_bonus) {
		if (p_bonus == BonusHandler.BONUS_TYPE.NONE) return null;
		// Bonus enum values are offset by one because NONE has no sprite; the first real bonus
		// uses index 0.
		return bonus_sprites[((int)p_bonus) - 1];
	}
	
	// Randomizes a color for any element
	public int GetRandomColor() {
		// The upper bound is exclusive, so results run from 0 to nb_colors - 1 and only the first
		// nb_colors colours can be picked.
		return Random.Range(0, nb_colors);
	}
	
	// Gets the sprite of any decoration based on its name
	public Sprite GetDecorationSprite(string p_sprite) {
		// Linear search by sprite name; the first match wins when names repeat, and null is
		// returned when nothing matches.
		for (int i = 0; i < decoration_sprites.Count; i++) {
			if (decoration_sprites [i].name == p_sprite) return decoration_sprites[i];
		}
		return null;
	}
	
	/*-----  End of General Accessors  ------*/
	
}
