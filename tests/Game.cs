using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new player, with the scenes the host builds.
/// </summary>
public abstract class Game
{
	protected readonly List<string> printed = new List<string>();

	protected Game()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
		Engine.output = printed.Add;
		Time.timeScale = 1;
		Scenes.Register();
	}

	protected void Load(string a_scene)
	{
		Engine.LoadScene(a_scene);
		Engine.Step();
	}

	/// <summary>
	/// Lifts what lies at the first point straight up, then drops it at the second.
	/// </summary>
	protected static void DragAndDrop(float a_fromX, float a_fromY, float a_toX, float a_toY)
	{
		Engine.MouseDown(a_fromX, a_fromY);
		Engine.MouseDrag(a_fromX, a_fromY + 30);
		Engine.MouseDrag(a_fromX, a_fromY + 60);
		Engine.MouseDrag(a_toX, a_toY);
		Engine.MouseUp(a_toX, a_toY);
		Engine.Wait(1);
	}

	protected static string Shown(string a_path)
	{
		return Engine.Show().Find(l => l.StartsWith(a_path + " "));
	}
}
