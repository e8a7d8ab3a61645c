/*
 * Loads the title, world map and a test-only book scene, drives them with clicks, keys and elapsed
 * time, and checks what was drawn, which scene is active and which sounds played. Grades stored
 * through ScoreKeeper before a scene loads appear on the world map as one medal image per mission,
 * five per area, in area order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest
{
	/// <summary>
	/// Draw records are filtered by their " Medal" suffix in draw order, so index is area position
	/// times five plus mission.
	/// </summary>
	static string[] Medals() { return GUI.drawn.Where(r => r.text.EndsWith(" Medal")).Select(r => r.text).ToArray(); }

	[Fact]
	public void TitleClickReachesTheWorldMapWithTheForestMedals()
	{
		ScoreKeeper.setGradeForLevel(ScoreKeeper.FOREST_THEME, 0, 5);
		ScoreKeeper.setGradeForLevel(ScoreKeeper.FOREST_THEME, 2, 1);
		ScoreKeeper.setGradeForLevel(ScoreKeeper.FOREST_THEME, 4, 3);
		Load("title scene");
		ClickAt(400, 200);
		RunFor(0.7);
		Assert.Equal("World Map Scene", Engine.sceneName);
		Engine.Frame();
		Assert.True(Drawn("Choose An Area"));
		Assert.True(Drawn("Forest"));
		Assert.False(Drawn("City"));
		Assert.False(Drawn("Ocean"));
		// Grades 5, 1 and 3 show as Gold, Green and Bronze; ungraded missions show Blank.
		Assert.Equal(new[] { "Gold Medal", "Blank Medal", "Green Medal", "Blank Medal", "Bronze Medal" }, Medals());
	}

	[Fact]
	public void CityAndOceanOpenOnlyWithTheFullVersion()
	{
		PlayerPrefs.SetInt("FullVersionUnlocked", 1);
		ScoreKeeper.setGradeForLevel(ScoreKeeper.CITY_THEME, 1, 4);
		ScoreKeeper.setGradeForLevel(ScoreKeeper.SEA_THEME, 0, 2);
		Load("World Map Scene");
		Assert.True(Drawn("City"));
		Assert.True(Drawn("Ocean"));
		Assert.Equal(15, Medals().Length);
		// City's second mission sits at index 6 and Ocean's first at 10, so grade 4 draws Silver
		// and grade 2 draws Blue.
		Assert.Equal("Silver Medal", Medals()[6]);
		Assert.Equal("Blue Medal", Medals()[10]);
		// The first press only highlights Forest; the second moves on to City, which the full
		// version opens.
		Key(KeyCode.DownArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Space);
		Assert.Equal(ScoreKeeper.CITY_THEME, ScoreKeeper.levelTheme);
		Assert.Equal(new[] { "ClickSoundPlayer" }, AudioSource.played);
	}

	[Fact]
	public void OceanTabIsChosenByAClick()
	{
		PlayerPrefs.SetInt("FullVersionUnlocked", 1);
		Load("World Map Scene");
		Click("Ocean");
		Assert.Equal(ScoreKeeper.SEA_THEME, ScoreKeeper.levelTheme);
	}

	[Fact]
	public void KeysMoveTheBlueSelectionAndSelectStartsTheForest()
	{
		Load("World Map Scene");
		Assert.Equal("WhiteTab", GUI.drawn[4].text); // Forest's inner tab
		Key(KeyCode.DownArrow);
		Assert.Equal("BlueTab", GUI.drawn[4].text);
		Key(KeyCode.UpArrow); // the menu table leads up from Forest to Ocean, which is locked
		Assert.Equal("BlueTab", GUI.drawn[4].text);
		// City is locked here too, so none of these moves leave Forest and Space picks it.
		Key(KeyCode.DownArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.UpArrow);
		Key(KeyCode.Space);
		Assert.Equal(ScoreKeeper.FOREST_THEME, ScoreKeeper.levelTheme);
		Assert.Equal(new[] { "ClickSoundPlayer" }, AudioSource.played);
		// Once an area is chosen, another Space plays no further sound.
		Key(KeyCode.Space);
		Assert.Single(AudioSource.played);
	}

	[Fact]
	public void ForestClickFadesTowardsTheHub()
	{
		Load("warning scene"); // the game's data is loaded
		ScoreKeeper.levelTheme = 0;
		Load("World Map Scene");
		Click("Forest");
		Assert.Equal(ScoreKeeper.FOREST_THEME, ScoreKeeper.levelTheme);
		RunFor(0.7);
		// The fade ends in the hub scene when one is registered; otherwise the world map stays.
		Assert.Equal(Engine.HasScene("rpg scene") ? "rpg scene" : "World Map Scene", Engine.sceneName);
	}

	/// <summary>
	/// Hosts an ImageBook as a scene by forwarding each OnGUI call to the static book, which must
	/// be set before the scene loads.
	/// </summary>
	public class BookPage : MonoBehaviour
	{
		public static ImageBook book;
		void OnGUI() { book.OnGUI(); }
	}

	[Fact]
	public void ImageBookPagesWrapBothWaysAndDoneLoadsTheDoneScene()
	{
		Engine.RegisterScene("book", typeof(BookPage));
		// Pages are image names shown in order; the last argument is the scene that Done loads.
		BookPage.book = new ImageBook(new[] { "CYVARELLogo", "title-screen2", "credits-title" }, "options scene");
		Load("book");
		Assert.Equal("CYVARELLogo", GUI.drawn[0].text);
		Assert.Equal(new[] { "BlackTab", "WhiteTab" }, GUI.drawn.Skip(1).Take(2).Select(r => r.text)); // the button frames
		Click("Next");
		Assert.Equal("title-screen2", GUI.drawn[0].text);
		Click("Next");
		// Next from the last page wraps to the first, and Previous from the first wraps to the
		// last.
		Click("Next");
		Assert.Equal("CYVARELLogo", GUI.drawn[0].text);
		Click("Previous");
		Assert.Equal("credits-title", GUI.drawn[0].text);
		Click("Done");
		Assert.Equal("options scene", Engine.sceneName);
	}
}
