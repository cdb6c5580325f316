using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WindowTests
{
	[Fact]
	public void WindowShowsItsChildrenOnStartAndOnRender()
	{
		Engine.Reset();
		var shown = new GameObject("Shown").AddComponent<GenericWindow>();
		var hidden = new GameObject("Hidden").AddComponent<GenericWindow>();
		shown.renderOnStart = true;
		var a = new GameObject("A");
		var b = new GameObject("B");
		a.transform.SetParent(shown.transform);
		b.transform.SetParent(hidden.transform);
		Engine.Frame(0.1f);
		Assert.True(a.activeInHierarchy);
		Assert.False(b.activeSelf);
		Assert.True(hidden.gameObject.activeSelf);
		hidden.render(true);
		shown.render(false);
		Assert.True(b.activeInHierarchy && hidden.rendering);
		Assert.False(a.activeSelf || shown.rendering);
	}
}
