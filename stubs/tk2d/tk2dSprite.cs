// Stand-in for 2D Toolkit's tk2dSprite: a sprite, state only.
public class tk2dSprite : tk2dBaseSprite
{
}
