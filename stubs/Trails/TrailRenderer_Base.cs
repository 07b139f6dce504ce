// Stand-in for Pigeon Coop's TrailRenderer_Base: keeps whether it emits.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class TrailRenderer_Base : MonoBehaviour
    {
        [SerializeField] bool _emit = true;

        public bool Emit
        {
            get { return _emit; }
            set { _emit = value; }
        }

        public void ClearSystem(bool emitState)
        {
            Emit = emitState;
        }
    }
}
