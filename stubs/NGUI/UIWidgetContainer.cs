// Stand-in for NGUI's UIWidgetContainer: the base of buttons and toggles, nothing more.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
