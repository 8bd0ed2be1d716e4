/*
 * Tests for the asset manager: loading the manifest and a textures bundle, retrying when the
 * bundle folder is empty at start, and the level loaders that open a scene for a variant. Each
 * test builds a manager through Manager, drives frames with Scenes.RunUntil until a condition
 * holds, and then asserts on what the manager reports.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BundleTests : HostTest
{
	static AssetManager Manager(string bundles)
	{
		// A trailing slash is appended to the folder given, so callers pass it without one.
		return Host.Add<AssetManager>(new GameObject("Assets"), ("pathToBundles", bundles + "/"));
	}

	[Fact]
	public void TheManifestTexturesAndABundleWithItsDependenciesLoad()
	{
		AssetManager assets = Manager(Scenes.sampleBundles);
		Scenes.RunUntil(() => assets.IsBundleLoaded("kl_textures"));
		Assert.True(assets.isReady);

		// The first call returns false because table_scene is not loaded yet; once RunUntil sees
		// it loaded, the same call returns true.
		Assert.False(assets.LoadBundle("table_scene"));
		Scenes.RunUntil(() => assets.IsBundleLoaded("table_scene"));
		Assert.True(assets.LoadBundle("table_scene"));
		Assert.Equal(new[] { "card_back", "card_front", "card_frame", "table" }, assets.GetSpriteSheetFromBundle("kl_textures", "cards").Select(sprite => sprite.name));
		Assert.Equal("cards", assets.GetAssetFromBundle("kl_textures", "cards").name);
		// A bundle this test never loads gives null.
		Assert.Null(assets.GetSpriteSheetFromBundle("uiassets.hd", "buttons"));
	}

	[Fact]
	public void TheManifestIsRetriedEveryTwoSecondsAndAMissingBundleStaysUnloaded()
	{
		string bundles = Path.Combine(folder, "bundles");
		AssetManager assets = Manager(bundles);
		string log = Log(() => Scenes.RunUntil(() => Host.time >= 1f));
		Assert.False(assets.isReady);
		Assert.DoesNotContain("Exception", log);

		// The folder starts absent, so the first second passes with no readiness and no logged
		// exception; copying the manifest and kl_textures lets the retry at two seconds succeed.
		Directory.CreateDirectory(Path.Combine(bundles, "Android"));
		foreach (string file in new[] { "Android", "kl_textures" })
		{
			File.Copy(Path.Combine(Scenes.sampleBundles, "Android", file), Path.Combine(bundles, "Android", file));
		}
		Scenes.RunUntil(() => assets.isReady);
		Assert.InRange(Host.time, 2f, 2.1f);

		assets.LoadBundle("table_scene");
		Scenes.RunUntil(() => Host.time >= 3f);
		Assert.True(assets.IsBundleLoaded("kl_textures"));
		// table_scene was never copied, so it stays unloaded while kl_textures loads.
		Assert.False(assets.IsBundleLoaded("table_scene"));
	}

	[Theory]
	[InlineData("level", "hd", "Table")]
	[InlineData("variant", "hd", "Table")]
	[InlineData("simple", "hd", "Table")]
	[InlineData("variant", "xx", null)]
	public void TheLevelLoadersOpenTheSceneAndStopOnAnError(string loader, string variant, string scene)
	{
		// With variant xx the expected scene is null, so no scene should open.
		Scenes.Level(loader, Scenes.sampleBundles, variant);
		Scenes.RunUntil(() => Host.activeScene != null);

		Assert.Equal(scene, Host.activeScene);
	}
}
