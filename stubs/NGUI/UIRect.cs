// Stand-in for NGUI's UIRect: the base of the widgets, nothing more.
using UnityEngine;

public class UIRect : MonoBehaviour
{
}
