using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from the firing range that the example builds, on one engine state.
public abstract class Scene
{
	protected Initialization player;

	protected Scene()
	{
		Fresh();
		Build();
	}

	/// <summary>
	/// Engine and GameControl state is static and shared, so every test clears it first and tests
	/// must not run in parallel.
	/// </summary>
	protected static void Fresh()
	{
		Engine.Reset();
		GameControl.gc = null;
		GameControl.tankList.Clear();
		GameControl.friendlyFire = false;
	}

	protected void Build()
	{
		FiringRange.Build();
		player = FiringRange.Player;
		// One frame runs Start on everything the range placed.
		Engine.Run(1);
	}

	protected static void Hold(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		Engine.Run(frames);
		Input.SetKey(key, false);
	}

	protected static T[] All<T>() where T : Component => Engine.Live<T>().ToArray();

	protected void Reload()
	{
		player.reloadTime = 0;
		Engine.Run(2);
	}

	protected static void RunUntil(System.Func<bool> condition)
	{
		// The wait is capped at 600 frames so a condition that never holds still ends it. The
		// caller's assert then fails.
		for (int frames = 0; !condition() && frames < 600; frames++) Engine.Run(1);
	}

	protected static void Click(int button)
	{
		Input.SetMouseButton(button, true);
		Engine.Run(1);
		Input.SetMouseButton(button, false);
		Engine.Run(1);
	}

	protected static void Fire(int chargeFrames)
	{
		Input.SetMouseButton(0, true);
		Engine.Run(chargeFrames);
		Input.SetMouseButton(0, false);
		// The shot leaves on the release frame, so one frame runs after letting go.
		Engine.Run(1);
	}

	protected static string Text(GameObject o) => o.GetComponent<TMP_Text>().text;

	protected static Initialization Tank(Vector3 at, bool friendly = false)
	{
		Initialization tank = Object.Instantiate(FiringRange.Tonk, at, Quaternion.identity).GetComponent<Initialization>();
		(tank.name, tank.isPlayer, tank.isFriendly) = ("Tonk", false, friendly);
		Engine.Run(1);
		return tank;
	}

	protected static Initialization Spawn(int seed)
	{
		// Seeding makes the spawn's random parts and position repeatable.
		Random.InitState(seed);
		GameControl.gc.SpawnTonk();
		Engine.Run(1);
		return GameControl.tankList.Last();
	}
}
