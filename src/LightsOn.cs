/*
 * At start, applies lightShadows to one Light found in the scene, if any.
 */
using UnityEngine;

public class LightsOn : MonoBehaviour
{
    public LightShadows lightShadows;

    void Start() 
    {
        Light light = (Light)FindObjectOfType(typeof(Light));
        if (light)
        {
            light.shadows = lightShadows;
        }
    }
}
