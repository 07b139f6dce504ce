// Stand-in for Pigeon Coop's SmokeTrail: a trail, state only.
namespace PigeonCoopToolkit.Effects.Trails
{
    public class SmokeTrail : TrailRenderer_Base
    {
    }
}
