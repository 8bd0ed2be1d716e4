/*
 * Reads the asset bundle manifest from path + manifestName, then loads bundleName through the
 * cache using its manifest hash. It then opens sceneName and unloads the bundle one frame later.
 * Any download error is logged and ends the coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelAndManifestLoader : MonoBehaviour {

	[SerializeField] string path;
	[SerializeField] string bundleName;
	[SerializeField] string manifestName;
	[SerializeField] string sceneName;
	
	AssetBundleManifest manifest;
	
	IEnumerator Start ()
	{
		using (WWW www = new WWW(path + manifestName))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
				yield break;
			}
			
			// The manifest asset inside a manifest bundle is always named "AssetBundleManifest".
			manifest = (AssetBundleManifest)www.assetBundle.LoadAsset("AssetBundleManifest");
			
			yield return null;
			
			www.assetBundle.Unload(false);
		}
		
		
		using (WWW www = WWW.LoadFromCacheOrDownload(path + bundleName, manifest.GetAssetBundleHash(bundleName)))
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
