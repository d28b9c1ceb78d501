// The host: the engine player's part. It builds the scene as the engine would load it, steps frames,
// clicks buttons and lists what the screen shows. The tests build the game through it too.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public const float FRAME = 1f / 60;

	/// <summary>
	/// A camera, and one object holding GoogleMobileAdsScript and Game with the inspector's values,
	/// with children GameView, FreeView and BannerView; activated, then one frame runs Start.
	/// </summary>
	public static Game Build()
	{
		Engine.Reset();
		new GameObject("Main Camera").AddComponent<Camera>();
		
		GameObject root = new GameObject("Game");
		root.SetActive(false);
		root.AddComponent<GoogleMobileAdsScript>();
		Game game = root.AddComponent<Game>();
		game.buttonSound = Resources.Load<AudioClip>("Sounds/button");
		game.stopSound = Resources.Load<AudioClip>("Sounds/stop");
		game.winSound = Resources.Load<AudioClip>("Sounds/win");
		game.loseSound = Resources.Load<AudioClip>("Sounds/lose");
		game.adjustSound = Resources.Load<AudioClip>("Sounds/adjust");
		game.creditSound = Resources.Load<AudioClip>("Sounds/credit");
		game.reelSound = new AudioClip[4];
		for (int i = 0; i < game.reelSound.Length; i++)
			game.reelSound[i] = Resources.Load<AudioClip>("Sounds/reel_" + i);
		typeof(Game).GetField("androidGameId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(game, "ANDROID_GAME_ID");
		typeof(Game).GetField("enableTestMode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(game, true);
		foreach (string view in new[] { "GameView", "FreeView", "BannerView" })
			new GameObject(view).transform.SetParent(root.transform, false);
		
		root.SetActive(true);
		Engine.Step(FRAME);
		return game;
	}

	public static void Wait(float seconds)
	{
		for (int frame = (int)Math.Round(seconds / FRAME); frame > 0; frame--)
			Engine.Step(FRAME);
	}

	/// <summary>
	/// Clicks the topmost active, interactable button whose sprite is NAME (or NAME_…, as bt_free
	/// while it blinks as bt_free_fire), or whose label reads NAME. A sprite made at run time goes by
	/// its object's name.
	/// </summary>
	public static bool Click(string name)
	{
		Button found = null;
		foreach (GameObject gameObject in Engine.Objects())
		{
			Transform t = gameObject.transform;
			Button button = t.GetComponent<Button>();
			if (button == null || !button.isActiveAndEnabled || !button.interactable)
				continue;
			string sprite = SpriteName(button.image, t.gameObject);
			sprite = sprite.Substring(sprite.LastIndexOf('/') + 1);
			bool match = sprite == name || sprite.StartsWith(name + "_");
			for (int i = 0; i < t.childCount; i++)
			{
				Text label = t.GetChild(i).GetComponent<Text>();
				match |= label != null && label.isActiveAndEnabled && label.text == name;
			}
			if (match)
				found = button;
		}
		if (found != null)
			found.onClick.Invoke();
		return found != null;
	}

	/// <summary>
	/// A line for each active object that shows something, indented by depth: a label's text in
	/// quotes, an image's sprite, a button's sprite in brackets, marked (off) when it can't be pressed.
	/// </summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder();
		foreach (GameObject gameObject in Engine.Objects())
		{
			Transform t = gameObject.transform;
			int depth = 0;
			for (Transform p = t.parent; p != null; p = p.parent)
				depth++;
			Text text = t.GetComponent<Text>();
			Image image = t.GetComponent<Image>();
			Button button = t.GetComponent<Button>();
			string line = null;
			if (text != null && text.enabled)
				line = "\"" + text.text + "\"";
			else if (button != null && image != null)
				line = "[" + SpriteName(image, t.gameObject) + "]" + (button.interactable ? "" : " (off)");
			else if (image != null && image.enabled && image.sprite != null)
				line = image.sprite.name;
			if (line != null)
				screen.Append(' ', depth * 2).AppendLine(line);
		}
		return screen.ToString();
	}

	private static string SpriteName(Image image, GameObject gameObject)
	{
		return image == null || image.sprite == null || image.sprite.name == null ? gameObject.name : image.sprite.name;
	}
}
