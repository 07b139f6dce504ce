// Stand-in for Pigeon Coop's SmoothTrail: a trail, state only.
namespace PigeonCoopToolkit.Effects.Trails
{
    public class SmoothTrail : TrailRenderer_Base
    {
    }
}
