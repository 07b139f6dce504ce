/*
 * Component whose only method, Start, is empty.
 */
using UnityEngine;

public class UnityAnalyticsIntegration : MonoBehaviour
{

    void Start()
    {
    }

}
