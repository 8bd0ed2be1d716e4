using UnityEngine;

/// <summary>
/// Hands the game's shared components to the other scripts; Awake fills them from the components
/// on its own GameObject.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static AssetManager assetManager;
	public static GameScript gameScript;
	public static GUIController guiController;
	public static PhotoLoader photoLoader;

	void Awake()
	{
		assetManager = GetComponent<AssetManager>();
		gameScript = GetComponent<GameScript>();
		guiController = GetComponent<GUIController>();
		photoLoader = GetComponent<PhotoLoader>();
	}
}
