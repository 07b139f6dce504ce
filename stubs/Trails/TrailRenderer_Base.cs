// Stand-in for Pigeon Coop's TrailRenderer_Base: keeps whether it emits, and counts clears.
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

        // How many times ClearSystem ran.
        public int ClearCount { get; private set; }

        public void ClearSystem(bool emitState)
        {
            ClearCount++;
            Emit = emitState;
        }
    }
}
