/*
 * Setting a second state under the same key replaces the first, so only the replacement's
 * onCompleted fires, and only once, when its 2 second duration ends, even across repeated updates.
 */
using Xunit;

public class LibraryTests
{
	[Fact]
	public void EasyAnimateFiresTheReplacingStateOnce()
	{
		float now = 0f;
		int first = 0, second = 0;
		EasyAnimate.EasyAnimate animate = new EasyAnimate.EasyAnimate(() => now);
		animate.Set("boost", new EasyAnimate.State<float> { StartTime = 0f, duration = 1f, onCompleted = () => first++ });
		animate.Set("boost", new EasyAnimate.State<float> { StartTime = animate.Now(), duration = 2f, onCompleted = () => second++ });
		now = 1.5f;
		animate.Update();
		Assert.Equal(0, second);
		now = 2f;
		animate.Update();
		animate.Update();
		Assert.Equal(new[] { 0, 1 }, new[] { first, second });
	}
}
