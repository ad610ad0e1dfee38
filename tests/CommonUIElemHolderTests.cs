/*
 * Checks CommonUIElemHolder on hand-built hierarchies: paths resolve under the root, a GameObject
 * type gives the object itself, and other types give a component on it. The second test expects
 * each miss to return null, with a missing path reported on standard output and a missing
 * component on standard error.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CommonUIElemHolderTests
{
	public class Marker : MonoBehaviour
	{
	}

	[Fact]
	public void FindsRootChildAndComponent()
	{
		var root = new GameObject("Root");
		var a = new GameObject("A");
		a.transform.SetParent(root.transform);
		var b = new GameObject("B");
		b.transform.SetParent(a.transform);
		var marker = b.AddComponent<Marker>();
		var holder = new CommonUIElemHolder(root);

		Assert.Same(root.transform, holder.GetUIElement<Transform>());
		Assert.Same(b, holder.GetUIElement("A/B", typeof(GameObject)));
		Assert.Same(marker, holder.GetUIElement<Marker>("A/B"));
	}

	[Fact]
	public void MissesGiveNullAreLoggedAndStayCached()
	{
		var root = new GameObject("Root");
		var child = new GameObject("Child");
		child.transform.SetParent(root.transform);
		var holder = new CommonUIElemHolder(root);
		// The console writers and the static showLog flag are shared by all tests, so the finally
		// block restores them.
		TextWriter stdout = Console.Out, stderr = Console.Error;
		var output = new StringWriter();
		var error = new StringWriter();
		Console.SetOut(output);
		Console.SetError(error);
		CommonUIElemHolder.showLog = true;
		try
		{
			Assert.Null(holder.GetUIElement("Missing", typeof(GameObject)));
			Assert.Null(holder.GetUIElement<Marker>("Child"));
			child.AddComponent<Marker>();
			// Still null although Marker now exists, so the first miss is expected to stay cached.
			Assert.Null(holder.GetUIElement<Marker>("Child"));
		}
		finally
		{
			CommonUIElemHolder.showLog = false;
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}
		Assert.Contains("Missing", output.ToString());
		Assert.DoesNotContain("Missing", error.ToString());
		Assert.Contains("Marker", error.ToString());
	}
}
