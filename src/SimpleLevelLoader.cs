using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SimpleLevelLoader : MonoBehaviour {

	[SerializeField] string path;
	[SerializeField] string sceneName;
	
	
	IEnumerator Start ()
	{
		// 25 is the cache version: a copy cached under it is reused, and another number forces a
		// fresh download.
		using (WWW www = WWW.LoadFromCacheOrDownload(path, 25))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
				yield break;
			}
			
			// Survives the scene load, so this coroutine resumes to unload the bundle.
			DontDestroyOnLoad(gameObject);
			SceneManager.LoadScene(sceneName);
			
			yield return null;
			
			www.assetBundle.Unload(false);
		}
	}
}
