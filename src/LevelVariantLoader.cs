/*
 * Reads the manifest, then loads the "uiassets." + variant bundle, so a variant of "hd" gives
 * "uiassets.hd". It then loads the level bundle and opens sceneName. Each step waits for the one
 * before it, so an error at any step is logged and stops the rest.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelVariantLoader : MonoBehaviour {

	[SerializeField] string path;
	[SerializeField] string bundleName;
	[SerializeField] string manifestName;
	
	[SerializeField] string sceneName;
	
	[SerializeField] string variant;
	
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
			
			manifest = (AssetBundleManifest)www.assetBundle.LoadAsset("AssetBundleManifest");
			
			yield return null;
			
			www.assetBundle.Unload(false);
		}
		
		// Loaded before the level bundle, so this variant is already in memory when the scene
		// loads.
		using (WWW www = WWW.LoadFromCacheOrDownload(path + "uiassets." + variant, manifest.GetAssetBundleHash("uiassets." + variant)))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
				yield break;
			}
			
			// Loads the variant, which stays loaded for the scene.
			AssetBundle variantBundle = www.assetBundle;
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
