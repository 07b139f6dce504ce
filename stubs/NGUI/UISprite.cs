// Stand-in for NGUI's UISprite: a sprite widget, state only.
public class UISprite : UIBasicSprite
{
}
