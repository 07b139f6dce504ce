// Stand-in for Pigeon Coop's Trail: a trail, state only.
namespace PigeonCoopToolkit.Effects.Trails
{
    public class Trail : TrailRenderer_Base
    {
    }
}
