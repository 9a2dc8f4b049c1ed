using System;

/// <summary>
/// A sprite of a sprite collection.
/// </summary>
[Serializable]
public class IconDefinition
{
	public tk2dSpriteCollectionData collection;
	public int spriteDefinitionID;

	/// <summary>
	/// Shows this sprite on the given sprite.
	/// </summary>
	public void ApplyTo( tk2dSprite pSprite )
	{
		pSprite.Collection = collection;
		pSprite.spriteId = spriteDefinitionID;
	}
}
