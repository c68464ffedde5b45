/*
 * Registers the scenes, loads the intro, then drives the engine from standard input: each line is
 * split into words and passed to Run, which maps the first word to engine calls, parsing the rest
 * as numbers or names. A bad number, a missing word or an unknown key name throws, and the loop
 * prints the usage line and reads on.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game at the intro, then reads one command a line from standard input.
/// </summary>
public static class Program
{
	static readonly string s_Usage = "commands: wait S | down X Y | drag X Y | up X Y | click X Y | swipe X1 Y1 X2 Y2 | press NAME | key NAME | show | quit";

	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Intro");
		string line;
		// The quit flag is tested before each read, so no further line is read once the engine
		// asks to quit; the end of input also stops the loop.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so repeated spaces do no harm and a blank line gives no
			// words and is skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words.Length > 0 && !Run(words))
					break;
			}
			catch (Exception exception) when (exception is FormatException || exception is IndexOutOfRangeException || exception is ArgumentException)
			{
				Console.WriteLine(s_Usage);
			}
		}
	}

	/// <summary>
	/// Invariant culture, so a decimal point parses the same under any machine locale.
	/// </summary>
	static float Number(string a_word) { return float.Parse(a_word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Runs one command; false for quit.
	/// </summary>
	public static bool Run(string[] a_words)
	{
		switch (a_words[0])
		{
			case "wait":
				Engine.Wait(Number(a_words[1]));
				break;
			case "down":
				Engine.MouseDown(Number(a_words[1]), Number(a_words[2]));
				break;
			case "drag":
				Engine.MouseDrag(Number(a_words[1]), Number(a_words[2]));
				break;
			case "up":
				Engine.MouseUp(Number(a_words[1]), Number(a_words[2]));
				break;
			case "click":
				Engine.MouseDown(Number(a_words[1]), Number(a_words[2]));
				Engine.MouseUp(Number(a_words[1]), Number(a_words[2]));
				break;
			case "swipe":
				Swipe(Number(a_words[1]), Number(a_words[2]), Number(a_words[3]), Number(a_words[4]));
				break;
			case "press":
				if (!Engine.Press(a_words[1]))
					Console.WriteLine("no button or toggle named " + a_words[1] + " is shown");
				break;
			case "key":
				// The name matches without regard to case, so "key escape" gives KeyCode.Escape.
				Engine.KeyDown(Enum.Parse<KeyCode>(a_words[1], true));
				break;
			case "show":
				Engine.Show().ForEach(Console.WriteLine);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine(s_Usage);
				break;
		}
		return true;
	}

	/// <summary>
	/// Down at the first point, drags to the second in steps of at most 20 units, up there.
	/// </summary>
	public static void Swipe(float a_fromX, float a_fromY, float a_toX, float a_toY)
	{
		Engine.MouseDown(a_fromX, a_fromY);
		Vector3 from = new Vector3(a_fromX, a_fromY);
		Vector3 to = new Vector3(a_toX, a_toY);
		// From (0,0) to (100,50) the distance is about 111.8, which gives 6 steps of about 18.6
		// units each; a zero-length swipe still gets one step.
		int steps = Math.Max(1, (int)Math.Ceiling((to - from).magnitude / 20));
		for (int i = 1; i <= steps; i++)
		{
			Vector3 point = Vector3.Lerp(from, to, (float)i / steps);
			Engine.MouseDrag(point.x, point.y);
		}
		Engine.MouseUp(a_toX, a_toY);
	}
}
