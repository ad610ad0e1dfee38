// Plays the Unity player's part and no more, a scene with a UnityProbe, Start, 60
// frames a second, an OnGUI pass each second and one click on Dump Memory. It runs inside
// stubs/player, which answers UnityProbe's internal calls: make run.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityProbeDll;

class Program
{
	static void Main()
	{
		var root = new GameObject("Root");
		var probeObject = new GameObject("Probe");
		probeObject.transform.SetParent(root.transform);
		probeObject.AddComponent<UnityProbe>();
		var probe = new CommonUIElemHolder(root).GetUIElement<UnityProbe>("Probe");

		probe.gameObject.SendMessage("Start");
		var clock = Stopwatch.StartNew();
		for (int frame = 1; frame <= 240; frame++)
		{
			probe.gameObject.SendMessage("Update");
			Thread.Sleep(Math.Max(0, frame * 1000 / 60 - (int)clock.ElapsedMilliseconds));
			if (frame % 60 == 0)
			{
				if (frame == 180)
					GUI.click = "Dump Memory";
				probe.gameObject.SendMessage("OnGUI");
			}
		}
	}
}
