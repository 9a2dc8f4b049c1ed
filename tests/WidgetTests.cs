/*
 * Checks single UI widgets, each built in an empty scene after the game boots. The widgets are
 * PixelPerfect against the screen size, UDDragItem's limits, UDToggleButton's sprites,
 * StaminaBar's cover width, and the globalized text and object. Scene builds each widget inactive
 * so its fields can be set before it wakes. Child finds a named component among the children,
 * active or not.
 */
using UnityEngine;
using Xunit;

public class WidgetTests
{
	/// <summary>
	/// A scene object: inactive while its components and serialized fields are set, then woken.
	/// </summary>
	private static GameObject Scene(string pName, Transform pParent = null)
	{
		GameObject gameObject = new GameObject(pName);
		gameObject.SetActive(false);
		gameObject.transform.parent = pParent;
		return gameObject;
	}

	private static T Child<T>(Component pOwner, string pName) where T : Component
	{
		// Includes inactive children, and returns null when no child has the name.
		return System.Array.Find(pOwner.GetComponentsInChildren<T>(true), p => p.name == pName);
	}

	[Fact]
	public void AScreenResizeRescalesAPixelPerfectSprite()
	{
		GameHost host = TestGame.Start();
		host.WaitFor("StateMenu");
		GameObject sprite = Scene("Sprite");
		sprite.AddComponent<tk2dSprite>().scale = new Vector3(2f, 3f, 1f);
		sprite.AddComponent<PixelPerfect>();
		sprite.SetActive(true);
		host.Frame();
		// The z scale reads 0 after the first frame, although 1 was set.
		Assert.Equal(new Vector3(2f, 3f, 0f), sprite.GetComponent<tk2dSprite>().scale);
		try
		{
			// 1536 by 1152 is 1.5 times the 1024 by 768 that is set back afterwards, so each scale
			// is divided by 1.5: 2 becomes 1.33 and 3 becomes 2. The finally block restores the
			// size even if the check fails.
			Screen.width = 1536;
			Screen.height = 1152;
			host.Frame();
			Assert.Equal(new Vector3(2f / 1.5f, 3f / 1.5f, 0f), sprite.GetComponent<tk2dSprite>().scale);
		}
		finally
		{
			Screen.width = 1024;
			Screen.height = 768;
			host.Frame();
		}
		Assert.Equal(new Vector3(2f, 3f, 0f), sprite.GetComponent<tk2dSprite>().scale);
	}

	[Fact]
	public void ADragMovesTheMapAndStopsAtItsLimits()
	{
		GameHost host = TestGame.Start();
		GameObject camera = new GameObject("MapCamera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(512f, 384f, -10f);
		camera.AddComponent<Camera>().orthographicSize = 384f;
		GameObject map = Scene("DragMap", new GameObject("MapHolder").transform);
		map.AddComponent<BoxCollider>().size = new Vector3(2000f, 1000f, 1f);
		UDDragItem drag = map.AddComponent<UDDragItem>();
		GameHost.Serialize(drag, "view", camera.GetComponent<Camera>());
		map.SetActive(true);
		// Waking the drag item already places the map at x 24, the same limit that dragging the
		// other way reaches again.
		Assert.Equal(new Vector3(24f, 0f, 0f), map.transform.localPosition);

		// A 300 pixel drag moves the map more than 300 along x and not at all along y.
		host.Run("drag DragMap 300 200");
		Assert.True(map.transform.localPosition.x > 300f);
		Assert.Equal(0f, map.transform.localPosition.y);
		host.Run("drag DragMap 3000 200");
		// A large drag runs on for up to 1.5 s and stops at 1000. Move then shifts 300 back and
		// drops the y part, giving 700, 0, 0.
		host.Wait(1.5f);
		Assert.Equal(1000f, map.transform.localPosition.x);
		drag.Move(new Vector3(-300f, 50f, 0f));
		Assert.Equal(new Vector3(700f, 0f, 0f), map.transform.localPosition);
		host.Run("drag DragMap -3000 200");
		host.Wait(1.5f);
		Assert.Equal(24f, map.transform.localPosition.x);
	}

	[Fact]
	public void AToggleButtonSwitchesItsSprites()
	{
		GameHost host = TestGame.Start();
		GameObject toggle = Scene("Toggle");
		toggle.AddComponent<UDToggleButton>();
		toggle.SetActive(true);
		host.Frame();
		Renderer active = Child<tk2dSprite>(toggle.transform, "ActiveState").renderer;
		Renderer inactive = Child<tk2dSprite>(toggle.transform, "InactiveState").renderer;
		Assert.True(active.enabled && !inactive.enabled);

		host.Run("tap Toggle");
		Assert.True(!active.enabled && inactive.enabled);
		// The tap leaves the toggle's scale at one.
		Assert.Equal(Vector3.one, toggle.transform.localScale);
		host.Run("tap Toggle");
		Assert.True(active.enabled && !inactive.enabled);
	}

	[Theory]
	[InlineData(1f, 0f)]
	[InlineData(0.25f, 345f)]
	[InlineData(0f, 460f)]
	public void TheStaminaBarCoverFollowsItsProgress(float pProgress, float pCover)
	{
		GameHost host = TestGame.Start();
		GameObject bar = Scene("StaminaBar");
		bar.AddComponent<StaminaBar>().normalizedProgress = pProgress;
		bar.SetActive(true);
		host.Frame();
		// The cover width falls linearly with progress: 0 at full, 460 at empty, and 460 * 0.75 =
		// 345 at a quarter.
		Assert.Equal(pCover, Child<tk2dTiledSprite>(bar.transform, "BarCover").dimensions.x);
	}

	[Fact]
	public void AGlobalizedTextTakesItsStringAndOtherLanguagesHide()
	{
		GameHost host = TestGame.Start();
		GameObject text = Scene("Text");
		text.AddComponent<Globalizedtk2dTextMesh>().key = "button.donate";
		GameObject japanese = Scene("Japanese");
		japanese.AddComponent<GlobalizedGameObject>().language = Globalizer.Language.JAPANESE;
		text.SetActive(true);
		japanese.SetActive(true);
		host.Frame();
		Assert.Equal("Donate", text.GetComponent<tk2dTextMesh>().text);
		// The text takes the string for its key, while the object marked for Japanese deactivates
		// itself.
		Assert.False(japanese.activeSelf);
	}
}
