using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts' static singletons (ScoreManager, KeyWord) live for the whole run: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene on a PlayerPrefs file of the test's own and reads what the console shows.
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();
	protected Game game;

	// As at a real start, before the Android side's message.
	protected GameTest()
	{
		KeyWord.instance.isShowOrNot = null;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected void Start(string savedPrefs = "")
	{
		File.WriteAllText(prefs, savedPrefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		game = new Game();
	}

	protected void StartRound()
	{
		Start();
		Do("tap Play", "wait 0.3");
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) game.Do(command);
	}

	// What the console showed since the last call.
	protected string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	protected GameStatusManager.GameState State => GameStatusManager.Instance.gameState;
	protected int Blocks => game["Cubes"].transform.childCount;
	protected string Sprite(string name) => game[name].GetComponent<Image>().sprite.name;
	protected string Texture => game["Cubes"].GetComponent<Renderer>().material.mainTexture?.name;
	protected bool Shown(string name) => game[name] != null && game[name].activeInHierarchy;
	protected string Text(string name) => game[name].GetComponent<Text>().text;
	protected Transform Moving => game["Player"].transform;
	protected int Score => ScoreManager.Instance.score;
	protected int Undos => ScoreManager.Instance.GetReturnStep();
	protected int Saved(string key) =>
		File.ReadAllLines(prefs).Select(l => l.Split('=')).Where(p => p[0] == key).Select(p => int.Parse(p[1])).Single();

	protected Transform Top
	{
		get
		{
			Transform cubes = game["Cubes"].transform;
			return cubes.childCount == 0 ? cubes : cubes.GetChild(cubes.childCount - 1);
		}
	}

	// Waits until the moving block is offset from the top block along its way, then taps.
	protected void DropAt(float offset)
	{
		Vector3 top = Top.position;
		bool alongX = Math.Abs(Moving.position.x - top.x) > Math.Abs(Moving.position.z - top.z);
		for (int i = 0; i < 400; i++)
		{
			Vector3 d = Moving.position - top;
			if (Math.Abs((alongX ? d.x : d.z) - offset) < 0.05f) break;
			Do("wait 0.02");
		}
		Do("tap");
	}
}
