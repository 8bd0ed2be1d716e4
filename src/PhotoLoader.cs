using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the pictures that the player chose as the card back and the table image, kept as
/// cardBack.png and tableImage.png in Application.persistentDataPath.
/// </summary>
public class PhotoLoader : MonoBehaviour
{
	[SerializeField] Image cardBackImage;
	[SerializeField] Image tableImage;

	public void loadCardFromFile()
	{
		loadImageFromFile("cardBack.png", cardBackImage);
	}

	public void loadTableImageFromFile()
	{
		loadImageFromFile("tableImage.png", tableImage);
	}

	/// <summary>
	/// With no such file the image stays as it was.
	/// </summary>
	void loadImageFromFile(string fileName, Image image)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path))
		{
			Debug.Log("No picture at " + path);
			return;
		}

		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(path));
		image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
}
