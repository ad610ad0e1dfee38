/*
 * Drives UnityProbe through a stub GameObject and reads its overlay from the text that the stub
 * GUI calls print. DrawGui captures one OnGUI pass and Shown pulls a number out of it. The tests
 * check the overlay values, FPSProbe's averaging and the file that a Dump Memory click writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityProbeDll;
using Xunit;

public class UnityProbeTests
{
	static string DrawGui(GameObject probeObject)
	{
		TextWriter stdout = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			probeObject.SendMessage("OnGUI");
		}
		finally
		{
			Console.SetOut(stdout);
		}
		return output.ToString();
	}

	/// <summary>
	/// A failed match fails the test and shows the full output.
	/// </summary>
	static float Shown(string output, string pattern)
	{
		var match = Regex.Match(output, pattern);
		Assert.True(match.Success, pattern + " in " + output);
		return float.Parse(match.Groups[1].Value);
	}

	[Fact]
	public void OverlayShowsTimeFpsHeapAndAliveObjects()
	{
		var probeObject = new GameObject("Probe");
		probeObject.AddComponent<UnityProbe>();
		probeObject.SendMessage("Start");
		// The loop below runs for 3.1 s, so the seconds shown in the overlay must be at least
		// three past this value.
		long start = UnityProbe.GetTime();
		var clock = Stopwatch.StartNew();
		while (clock.ElapsedMilliseconds < 3100)
		{
			probeObject.SendMessage("Update");
			Thread.Sleep(10);
		}
		var output = DrawGui(probeObject);

		Assert.True(Shown(output, @"\[1122\] (\d+)s fps:") >= start + 3);
		Assert.True(Shown(output, @"\[1122\] \d+s fps:(\S+)") > 0);
		Assert.True(Shown(output, @"UsedSize:(\S+)MB") > 0);
		Assert.True(Shown(output, @"ReservedSize:(\S+)MB") > 0);
		Assert.True(Shown(output, @"AliveObjectCount: (\S+)K") > 0);
	}

	[Fact]
	public void FpsWaitsForMoreThanOneUnitThenAveragesTheSpan()
	{
		// The expected values fit averaging frames over the time since the last change, starting
		// from time and frame zero, once more than one unit has passed: 120/2 gives 60; at time 3
		// only one unit has passed, so 60 stays; then (210-120)/(5-2) gives 30.
		var probe = new FPSProbe();
		probe.FrameEnd(1, 60);
		Assert.Equal(0, probe.FPS);
		probe.FrameEnd(2, 120);
		Assert.Equal(60, probe.FPS);
		probe.FrameEnd(3, 150);
		Assert.Equal(60, probe.FPS);
		probe.FrameEnd(5, 210);
		Assert.Equal(30, probe.FPS);
	}

	[Fact]
	public void DumpMemoryClickWritesAliveObjects()
	{
		var probeObject = new GameObject("Probe");
		probeObject.AddComponent<UnityProbe>();
		// Deleted first so that a file left by an earlier run cannot pass the check.
		File.Delete("AliveObjects.txt");
		GUI.click = "Dump Memory";
		DrawGui(probeObject);

		Assert.Contains("UnityProbeDll.UnityProbe ", File.ReadAllText("AliveObjects.txt"));
	}
}
