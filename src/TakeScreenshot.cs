/*
 * Holds a public screenNom counter. Its Update runs every frame with an empty body.
 */
using UnityEngine;
using UnityEngine.UI;


public class TakeScreenshot : MonoBehaviour
{

    public int screenNom = 0;

    void Update()
    {
    }
}
