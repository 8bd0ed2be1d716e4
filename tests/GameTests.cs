/*
 * Tests for the game scene: saved settings applied at start, defaults written for a fresh folder,
 * a -1 choice loading the player's picture file, the scene opened from the bundle, particles held
 * back for one frame, the id maps of each service, and analytics logging. Start builds the scene
 * and runs one frame. TogglesOn and Sprites then read back which toggles are on and which sprites
 * the four images show.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
	static GameScene Start()
	{
		GameScene scene = Scenes.Game(Scenes.sampleBundles);
		Host.Frame();
		return scene;
	}

	static string[] TogglesOn(GameScene scene)
	{
		// Names of the toggles whose isOn is true, kept in the order of scene.toggles.
		return scene.toggles.Where(toggle => toggle.toggle.isOn).Select(toggle => toggle.name).ToArray();
	}

	static string[] Sprites(GameScene scene)
	{
		// The order is fixed here, not taken from the scene; an image with no sprite gives null in
		// its place.
		return new[] { "Card back", "Table", "Card frame", "Card front" }.Select(name => scene.Image(name).sprite?.name).ToArray();
	}

	[Fact]
	public void SavedSettingsAreAppliedOnStart()
	{
		foreach ((string key, int value) in new[] { ("vegasRules", 1), ("cardsDrawn", 3), ("cardBack", 2), ("tableImage", 3), ("cardFront", 2), ("cardFrame", 1) })
		{
			PlayerPrefs.SetInt(key, value);
		}
		PlayerPrefs.Save();
		// Reset comes after Save, so the scene starts from what was written to the folder.
		Host.Reset(folder);

		GameScene scene = Start();

		Assert.Equal(3, GameManager.gameScript.CardsToDraw);
		// cardFrame 1 shows frame_1 but adds no toggle here, and Right hand is on even though
		// isRightHand was never set.
		Assert.Equal(new[] { "Vegas", "Right hand", "Card back 2", "Table 3", "Card front 2" }, TogglesOn(scene));
		Assert.Equal(new[] { "back_2", "table_3", "frame_1", "front_2" }, Sprites(scene));
	}

	[Fact]
	public void AFreshFolderGivesTheDefaultsAndSavesThem()
	{
		GameScene scene = Start();

		Assert.Equal(1, GameManager.gameScript.CardsToDraw);
		Assert.Equal(new[] { "Right hand", "Card back 1", "Table 1", "Card front 1" }, TogglesOn(scene));
		Assert.Equal(new[] { "back_1", "table_1", "frame_1", "front_1" }, Sprites(scene));
		// Resetting before HasKey shows that each default was saved to the folder, not only held
		// in memory.
		Host.Reset(folder);
		Assert.All(new[] { "vegasRules", "cardsDrawn", "canFoundationPull", "isRightHand", "cardBack", "tableImage", "cardFrame", "cardFront" }, key => Assert.True(PlayerPrefs.HasKey(key)));
	}

	[Fact]
	public void MinusOneShowsThePlayersPictureWhenTheFileIsThere()
	{
		PlayerPrefs.SetInt("cardBack", -1);
		PlayerPrefs.SetInt("tableImage", -1);
		// A PNG's signature and the start of its header: 40 by 60 pixels.
		byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 40, 0, 0, 0, 60 };
		// Only the card back's file is written, so the table's -1 finds no file and its image is
		// left without a sprite.
		File.WriteAllBytes(Path.Combine(folder, "cardBack.png"), png);

		GameScene scene = Start();

		Assert.Equal((40, 60), (scene.Image("Card back").sprite.texture.width, scene.Image("Card back").sprite.texture.height));
		Assert.Null(scene.Image("Table").sprite);
		Assert.DoesNotContain("Card back 1", TogglesOn(scene));
	}

	[Fact]
	public void TheGameOpensItsSceneAndShowsTheSpriteFromTheBundle()
	{
		GameScene scene = Scenes.Game(Scenes.sampleBundles);
		Scenes.RunUntil(() => Host.activeScene != null);

		Assert.Equal("Table", Host.activeScene);
		Assert.Equal("card_back", scene.Image("Sprite from kl_textures").sprite.name);
	}

	[Fact]
	public void ParticlesEmitOnlyFromTheSecondFrame()
	{
		GameScene scene = Start();
		// Until the second frame every system has emission off and is not playing.
		Assert.All(scene.particles, system => Assert.False(system.emission.enabled || system.isPlaying));

		Host.Frame();
		Assert.All(scene.particles, system => Assert.True(system.emission.enabled && system.isPlaying));
	}

	[Fact]
	public void EachServiceMapsItsIdsBackToTheirFieldNames()
	{
		// Each entry pairs an id constant with the lower-case field name it maps back to; an
		// unknown id maps to null.
		foreach ((LeaderboardIds ids, string id, string name) in new (LeaderboardIds, string, string)[] {
			(new GameCenterIds(), "LEADERBOARD_KLONDIKE_VEGAS_HIGH_SCORES_ID", "leaderboard_klondike_vegas_high_scores"),
			(new GameCenterFreeIds(), "GAMECENTER_LEADERBOARD_DAILY_GAME_HIGH_SCORES_ID", "leaderboard_klondike_daily_game_high_scores"),
			(new GoogleIds(), "ACHIEVEMENT_TAKE_A_HINT_ID", "achievement_take_a_hint") })
		{
			ids.setLeaderboardIds();
			Assert.Equal(name, ids.getLeaderboardName(id));
			Assert.Null(ids.getLeaderboardName("UNKNOWN_ID"));
		}
	}

	[Fact]
	public void TrackEventHandsTheEventToAnalyticsUnchanged()
	{
		AnalyticsController analytics = new GameObject("Analytics").AddComponent<AnalyticsController>();

		string log = Log(() => analytics.trackEvent("gameWon", new Dictionary<string, object> { { "score", 120 }, { "moves", 87 } }));

		// The dictionary's pairs appear in insertion order as key=value, joined by a comma and a
		// space.
		Assert.Equal("Analytics event gameWon: score=120, moves=87", log.Trim());
	}
}
