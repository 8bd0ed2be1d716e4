/*
 * Checks every 0.03 seconds until kl_textures is loaded. It then sets the Image to the sprite
 * named spriteName in the spriteSheet, and stops checking even if no sprite matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadSpriteAB : MonoBehaviour {
	[SerializeField] string spriteSheet;
	[SerializeField] string spriteName;
	
	Image myImage;
	
	// Use this for initialization
	void Start () {
		myImage = gameObject.GetComponent<Image>();
		InvokeRepeating("setImageFile", 0.0f, 0.03f);
	}
	
	void setImageFile()
	{
		if (!GameManager.assetManager.IsBundleLoaded("kl_textures"))
		{
			return;
		}
		
		Sprite[] sprites = GameManager.assetManager.GetSpriteSheetFromBundle("kl_textures", spriteSheet);
		
		foreach (Sprite sprite in sprites)
		{
			if (sprite.name == spriteName)
			{
				myImage.sprite = sprite;
				break;
			}
		}
		
		CancelInvoke("setImageFile");
	}
}
