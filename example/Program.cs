/*
 * Runs the game from the console. It registers the scenes, loads scene 0, runs 0.2 seconds of
 * frames and prints the screen. It then reads one command per line until input ends or Host.quit
 * is set, printing again after each command. Command dispatches on the first word: wait, key,
 * move, send and fire, with any other word taken as a handler name that Tap invokes on GUIEvents
 * or GUIlevelManager once Shown finds a matching control. PlayerPrefs are saved once, on exit.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game as Unity would: registers the scenes, loads the splash and runs frames, taking
/// one typed command a line and printing the screen after each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.SetPrefsFile(args.Length > 0 ? args[0] : "prefs.txt");
		Host.LoadScene(0);
		Host.Run(0.2f);
		Print();
		// Host.quit is checked before each read, so a quit set by a command ends the loop without
		// reading another line.
		for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines are skipped with no echo, frame or print.
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Command(words);
			Print();
		}
		PlayerPrefs.Save();
	}

	public static void Command(params string[] words)
	{
		string arg = words.Length > 1 ? words[1] : null;
		float number;
		KeyCode key;
		// Invariant culture makes "wait 1.5" read as 1.5 in any locale; a missing second word
		// (null) fails to parse.
		bool read = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		string unread = "cannot read: " + string.Join(" ", words);
		switch (words[0])
		{
			case "wait":
				// wait and key return before the trailing Host.Frame.
				if (read) Host.Run(number);
				else Console.WriteLine(unread);
				return;
			case "key":
				if (Enum.TryParse(arg, out key)) Host.PressKey(key);
				else Console.WriteLine(unread);
				return;
			case "move":
				if (!InputControl.instance) Console.WriteLine("no walk stick on this screen");
				else if (!read) Console.WriteLine(unread);
				else
				{
					InputControl.instance.moveY = number;
					// moveY stays set for later frames; only this success path reaches the extra
					// frame.
					break;
				}
				return;
			case "send":
				GameObject shown = GameObject.Find(arg);
				if (shown && words.Length > 2) shown.SendMessage(words[2]);
				else Console.WriteLine("no object " + arg + " on this screen");
				// send reaches the extra frame even when no object was found.
				break;
			case "fire":
				if (!Shown("Fire", null))
				{
					Console.WriteLine("no button Fire on this screen");
					return;
				}
				PlayerWeapons weapons = GUIUpdatePlayMode.instance.playerWeapons;
				weapons.weaponOrder[weapons.currentWeapon].GetComponent<WeaponBehavior>().Fire();
				break;
			default:
				Tap(words[0], arg);
				break;
		}
		// One frame after each accepted action lets its effects show in the following print.
		Host.Frame();
	}

	static void Tap(string handler, string arg)
	{
		if (!Shown(handler, arg))
		{
			Console.WriteLine("no button " + handler + " on this screen");
			return;
		}
		foreach (MonoBehaviour target in new MonoBehaviour[] { GUIEvents.instance, GUIlevelManager.instance })
		{
			// Targets are tried in order, and the first with a public method of that name wins; a
			// missing or destroyed target is skipped.
			MethodInfo method = target ? target.GetType().GetMethod(handler) : null;
			if (method == null) continue;
			ParameterInfo[] parameters = method.GetParameters();
			// The argument is converted to the first parameter's type, so "selectLevel 3" passes
			// the int 3; exceptions from the conversion or from the handler are logged, with the
			// inner exception unwrapped.
			try { method.Invoke(target, parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) }); }
			catch (Exception e) { Debug.LogError(e.InnerException ?? e); }
			return;
		}
	}

	static bool Shown(string handler, string arg)
	{
		foreach (Behaviour ui in UnityEngine.Object.FindObjectsOfType(typeof(Behaviour)))
			if (ui is Button && ui.name == handler && ((Button)ui).interactable || ui is Image && ui.name == handler + " " + arg) return true;
		return false;
	}

	static void Print()
	{
		string line = "[level " + Application.loadedLevel;
		if (LevelControl.instance) line += ", status " + LevelControl.instance.gameStatus;
		if (InputControl.instance) line += ", hit points " + InputControl.instance.GetComponent<FPSPlayer>().hitPoints;
		Console.WriteLine(line + "]");
		// Empty Texts and Images without a sprite are left out; a Slider prints to two decimals.
		foreach (Behaviour ui in UnityEngine.Object.FindObjectsOfType(typeof(Behaviour)))
		{
			if (ui is Text && ((Text)ui).text != "") Console.WriteLine("  " + ui.name + ": " + ((Text)ui).text);
			else if (ui is Slider) Console.WriteLine("  " + ui.name + ": " + ((Slider)ui).value.ToString("0.00", CultureInfo.InvariantCulture));
			else if (ui is Button) Console.WriteLine("  " + ui.name + (((Button)ui).interactable ? "" : " (not interactable)"));
			else if (ui is Image && ((Image)ui).sprite) Console.WriteLine("  " + ui.name + " [" + ((Image)ui).sprite.name + "]");
		}
	}
}
