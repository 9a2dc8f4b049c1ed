/*
 * Exercises the level map: level buttons and their states, animal switching, the locked-level
 * prompt, the preview with its best stars, and Back from the preview and the map. StartAtMap can
 * write a saved PlayerInfo with chosen finished missions and restart the host so the game loads
 * it, then goes from the menu to the map sync state.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MapTests
{
	/// <summary>
	/// Local z of a yellow star sprite: in front when earned, behind when not.
	/// </summary>
	private const float FRONT = -100f;
	private const float BACK = 100f;

	/// <summary>
	/// Starts with the given missions finished (every mission saved with the given bests) and opens the map from the menu.
	/// </summary>
	private static GameHost StartAtMap(int[] pFinished = null, bool pExtraMile = false, bool pNoCargoDamage = false)
	{
		GameHost host = TestGame.Start();
		if (pFinished != null)
		{
			// Example: pExtraMile true gives each of Mission_00 to Mission_04 an entry like
			// {"name":"Mission_00","extraMile":true,"noCargoDamage":false}; the doubled braces are
			// literal braces in string.Format.
			string missions = string.Join(",", Enumerable.Range(0, 5).Select(p => string.Format("{{\"name\":\"Mission_{0:d2}\",\"extraMile\":{1},\"noCargoDamage\":{2}}}", p, pExtraMile ? "true" : "false", pNoCargoDamage ? "true" : "false")));
			string attributes = string.Join(",", pFinished.Select(p => string.Format("\"Mission_{0:d2}\"", p)));
			PlayerPrefs.SetString("PlayerInfo", "{\"attributes\":[" + attributes + "],\"missions\":[" + missions + "],\"language\":\"ENGLISH\"}");
			// A new host is made after writing the prefs, so the game starts again and reads that
			// save.
			host = new GameHost();
		}
		host.WaitFor("StateMenu");
		host.Play("tap ButtonStart", "wait 1", "tap ButtonForward");
		host.WaitFor("StateMapSync");
		return host;
	}

	private static T Element<T>(string pName) where T : Component
	{
		return TestGame.session.viewManager.GetComponentsInChildren<T>(true).First(p => p.name == pName);
	}

	private static UDButtonLevel Level(int pIndex)
	{
		return Element<UDButtonLevel>(string.Format("Level_{0:d2}", pIndex));
	}

	private static string States()
	{
		FieldInfo state = typeof(UDButtonLevel).GetField("_state", BindingFlags.Instance | BindingFlags.NonPublic);
		// Keeps the first letter of each button's private _state. Example: "ULLLL" means level 0
		// has a state starting with U and the other four start with L.
		return string.Concat(Enumerable.Range(0, 5).Select(p => state.GetValue(Level(p)).ToString()[0]));
	}

	private static float[] Stars()
	{
		return new[] { "StarLevelCompleteYellow", "StarExtraMileYellow", "StarNoCargoDamangeYellow" }.Select(p => Element<tk2dSprite>(p).transform.localPosition.z).ToArray();
	}

	[Fact]
	public void TheMapShowsTheLevelsSwitchesAnimalsAndOpensThePreview()
	{
		GameHost host = StartAtMap();
		Assert.Equal("12345", string.Concat(Enumerable.Range(0, 5).Select(p => Level(p).GetComponentInChildren<tk2dTextMesh>().text)));
		Assert.Equal("ULLLL", States());
		// Before browsing starts, the first level is centred at x 0 and level 4 is still at a
		// near-zero scale.
		Assert.Equal(0f, Level(0).transform.position.x, 3);
		Assert.Equal(0.001f, Level(4).transform.localScale.x, 5);
		host.WaitFor("StateMapBrowse");

		ViewMap map = TestGame.session.viewManager.GetView<ViewMap>();
		host.Run("tap ButtonSwitchAnimal");
		Assert.Equal(Mission.GameAnimal.ELEPHANT, TestGame.session.sanctuaryAnimal);
		Assert.Same(map.elephantCharacter, map.chosenCharacter);
		Assert.True(Element<tk2dSprite>("Elephant").renderer.enabled && Element<tk2dSprite>("RhinoIcon").renderer.enabled);
		Assert.False(Element<tk2dSprite>("Rhino").renderer.enabled || Element<tk2dSprite>("ElephantIcon").renderer.enabled);
		host.Run("tap ButtonSwitchAnimal");
		Assert.Equal(Mission.GameAnimal.RHINO, TestGame.session.sanctuaryAnimal);
		Assert.Same(map.rhinoCharacter, map.chosenCharacter);

		host.Run("tap Level_01");
		Assert.Equal("StateConfirm", TestGame.state);
		Assert.Equal("This level is locked. Finish the level before it first.", Element<tk2dTextMesh>("Question").text);
		host.Run("tap ButtonOK");
		Assert.Equal("StateMapBrowse", TestGame.state);

		host.Run("tap Level_00");
		Assert.Equal("StateLevelPreview", TestGame.state);
		Assert.Equal("Level 1", Element<tk2dTextMesh>("TextMeshLevelEn").text);
		// An unfinished level shows all three yellow stars behind.
		Assert.Equal(new[] { BACK, BACK, BACK }, Stars());
	}

	[Theory]
	[InlineData(false, "key Escape", "StateMenu")]
	[InlineData(true, "tap ButtonClose", "StateMapBrowse")]
	public void BackLeavesThePreviewForTheMapAndTheMapForTheMenu(bool pInPreview, string pCommand, string pState)
	{
		GameHost host = StartAtMap();
		host.WaitFor("StateMapBrowse");
		if (pInPreview)
		{
			host.Run("tap Level_00");
		}
		host.Run(pCommand);
		host.WaitFor(pState);
		Assert.Equal(pInPreview, TestGame.session.viewManager.GetView<ViewMap>().gameObject.activeSelf);
	}

	[Theory]
	[InlineData(new[] { 1 }, "UFULL", 2)]
	[InlineData(new[] { 0, 1, 2, 3, 4 }, "FFFFF", -1)]
	public void LevelsUnlockAfterTheFinishedOneBeforeAndTheLastPlayableIsCentred(int[] pFinished, string pStates, int pCentred)
	{
		GameHost host = StartAtMap(pFinished);
		Assert.Equal(pStates, States());
		// The lock icon must be shown exactly on the levels whose state letter is L.
		Assert.Equal(pStates.Select(p => p == 'L'), Enumerable.Range(0, 5).Select(p => Level(p).transform.Find("IconLock").renderer.enabled));
		// With Mission_01 finished, Level_02 is the last playable and centred at x 0. With all
		// five finished, the map itself sits at local x 0 instead.
		Assert.Equal(0f, pCentred < 0 ? Element<UDDragItem>("Map").transform.localPosition.x : Level(pCentred).transform.position.x, 3);
		host.WaitFor("StateMapBrowse");
		host.Run("tap Level_01");
		Assert.Equal(pStates[1] == 'L' ? "StateConfirm" : "StateLevelPreview", TestGame.state);
	}

	[Theory]
	[InlineData(true, true, false, FRONT, FRONT, BACK)]
	[InlineData(true, false, true, FRONT, BACK, FRONT)]
	public void PreviewStarsShowTheBestsOfAFinishedLevel(bool pFinished, bool pExtraMile, bool pNoCargoDamage, float pComplete, float pNoDamage, float pPickups)
	{
		GameHost host = StartAtMap(pFinished ? new[] { 0 } : new int[0], pExtraMile, pNoCargoDamage);
		host.WaitFor("StateMapBrowse");
		host.Run("tap Level_00");
		// Example: finished with extra mile but not no cargo damage brings the first two stars to
		// the front and leaves the third behind.
		Assert.Equal(new[] { pComplete, pNoDamage, pPickups }, Stars());
	}
}
