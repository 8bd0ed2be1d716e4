/*
 * Waits for the shared asset manager's manifest, requests sceneBundle, polls each frame until that
 * bundle is loaded, and then opens sceneName.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	[SerializeField] string sceneBundle;
	[SerializeField] string sceneName;
	
	IEnumerator Start ()
	{
		while (!GameManager.assetManager.isReady)
		{
			yield return null;
		}
		
		GameManager.assetManager.LoadBundle(sceneBundle);
		
		while (!GameManager.assetManager.IsBundleLoaded(sceneBundle))
		{
			yield return null;
		}
		
		SceneManager.LoadScene(sceneName);
	}
}
