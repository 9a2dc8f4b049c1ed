// Stand-in for 2D Toolkit (tk2d): the sliced sprite.
public class tk2dSlicedSprite : tk2dBaseSprite
{
}
