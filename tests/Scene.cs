using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens scenes through the example's set-up and drives them with its typed commands.</summary>
static class Scene
{
	public static void Open(int scene, string commands = "", int platform = 11)
	{
		Shell.Start(scene, platform);
		Shell.Run(commands);
	}

	/// <summary>A chase level once its objective is typed and OK is pressed.</summary>
	public static void Chase(int scene = 4, int platform = 11)
	{
		Open(scene, "frames 400; send \"Main Camera\" okclick; frames", platform);
	}

	public static string Click(string name)
	{
		return "mouse " + name + "; down; frames; up; frames";
	}

	public static GameObject Get(string name)
	{
		return Shell.Named(name);
	}

	public static T Get<T>(string name)
	{
		return Shell.Named(name).GetComponent<T>();
	}

	public static bool Printed(string line)
	{
		return Host.Lines.Contains(line);
	}

	/// <summary>One value of each of a car's four wheels.</summary>
	public static float[] Wheels(string car, Func<WheelCollider, float> value)
	{
		return Enumerable.Range(0, 4).Select(i => value(Get<WheelCollider>(car + "_wheel" + i))).ToArray();
	}
}
