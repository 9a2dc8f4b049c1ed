using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void TheGameBootsOnItsDataWithoutErrors()
	{
		string log = TestGame.Log(() => TestGame.Start().WaitFor("StateMenu"));
		Assert.DoesNotContain("Error:", log);
		Assert.DoesNotMatch(@"Validation failed: .*\((AttributeDatabase|GlobalizationStringDatabase|Dialogue_\w+|Mission_\d+|DemoMission)\)", log);
		Assert.NotNull(AttributeDatabase.instance.GetAttribute<Mission>("Mission_04"));
	}

	[Fact]
	public void TheDatabaseLoadsWithoutFailuresAndCompilesStringsAndDialogues()
	{
		Host.Reset();
		AttributeDatabase database = null;
		string log = TestGame.Log(() => database = Resources.Load<AttributeDatabase>("AttributeDatabase"));
		Assert.DoesNotContain("failed", log);
		Assert.Equal("SceneLevel_00", database.GetAttribute<Mission>("Mission_00").chunkDifficultySceneName);
		Assert.Equal("Level 1", GlobalizationStringDatabase.instance.GetString("title.level_1", Globalizer.Language.ENGLISH));

		Dialogue dialogue = database.GetAttribute<Dialogue>("Dialogue_Level_00");
		var nodes = dialogue.GetDialoge(Globalizer.Language.ENGLISH);
		Assert.Equal(new[] { "Ranger", "Rhino", "Ranger", "Rhino", "Radio" }, nodes.Select(p => p.character));
		Assert.Equal(new[] { Dialogue.Side.up, Dialogue.Side.down, Dialogue.Side.up }, nodes.Take(3).Select(p => p.side));
		Assert.True(nodes[4].noFace);
		Assert.Equal(dialogue.atlas.GetSpriteIdByName("face_ranger"), nodes[0].face.spriteDefinitionID);
	}
}
