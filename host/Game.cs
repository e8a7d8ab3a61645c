using System;
using System.IO;
using UnityEngine;

// Does what Unity's build settings do for the game: the scenes by name, in build order.
public static class Game
{
	// scene name, behaviour class that Unity creates when it loads
	public static readonly string[,] SCENES = {
		{ "warning scene", "WarningScreenBehaviour" },
		{ "company logo", "CompanyLogoScreenBehaviour" },
		{ "title scene", "TitleScreenBehaviour" },
		{ "World Map Scene", "WorldMapSceneBehaviour" },
		{ "rpg scene", "RPGSceneManager" },
		{ "test scene", "Main" },
		{ "tutorial", "TutorialScreenBehaviour" },
		{ "options scene", "ControlOptionsBehaviour" },
		{ "FacebookLikeScene", "FacebookLikeSceneBehaviour" },
	};

	// Registers the scenes whose classes are in the build, sets where assets and PlayerPrefs are kept,
	// and gives the name of the first scene.
	public static string Setup(string prefsPath)
	{
		Resources.folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
		PlayerPrefs.path = prefsPath;
		string first = null;
		for (int i = 0; i < SCENES.GetLength(0); i++)
		{
			Type type = FindBehaviour(SCENES[i, 1]);
			if (type != null)
			{
				Engine.RegisterScene(SCENES[i, 0], type);
				if (first == null) first = SCENES[i, 0];
			}
		}
		return first;
	}

	public static Type FindBehaviour(string className)
	{
		Type type = typeof(ScoreKeeper).Assembly.GetType(className);
		return type != null && type.IsSubclassOf(typeof(MonoBehaviour)) ? type : null;
	}
}
