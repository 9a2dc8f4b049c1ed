/*
 * Loads the attribute database from Resources after a host reset, then checks a mission, a
 * localized string and the compiled nodes of one dialogue.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void TheDatabaseLoadsWithoutFailuresAndCompilesStringsAndDialogues()
	{
		Host.Reset();
		AttributeDatabase database = null;
		string log = TestGame.Log(() => database = Resources.Load<AttributeDatabase>("AttributeDatabase"));
		Assert.DoesNotContain("failed", log);
		Assert.Equal("SceneLevel_00", database.GetAttribute<Mission>("Mission_00").chunkDifficultySceneName);
		Assert.Equal("Level 1", GlobalizationStringDatabase.instance.GetString("title.level_1", Globalizer.Language.ENGLISH));

		Dialogue dialogue = database.GetAttribute<Dialogue>("Dialogue_Last");
		var nodes = dialogue.GetDialoge(Globalizer.Language.ENGLISH);
		Assert.Equal(new[] { "Ranger", "Elephant", "Rhino", "Ranger", "Narrator" }, nodes.Select(p => p.character));
		Assert.Equal(new[] { Dialogue.Side.up, Dialogue.Side.down, Dialogue.Side.down }, nodes.Take(3).Select(p => p.side));
		Assert.True(nodes[4].noFace);
		// Both values come from the atlas lookup, which in this build returns 0 for a name missing
		// from spriteNames.
		Assert.Equal(dialogue.atlas.GetSpriteIdByName("face_ranger"), nodes[0].face.spriteDefinitionID);
	}
}
