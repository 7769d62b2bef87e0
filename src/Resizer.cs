/*
 * Scales a Rect's position and size by separate x and y factors.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Resizer : MonoBehaviour
{
    #region Public Methods

    public static Rect resizeRect(Rect inRect, float scalarX, float scalarY)
    {
        Rect rect = inRect;

        float xsc = scalarX;
        float ysc = scalarY;

        rect.width *= xsc;
        rect.height *= ysc;
        // Scaling x and y as well keeps the rect in the same place within the stretched space:
        // (10,20,100,50) by 2 and 0.5 gives (20,10,200,25).
        rect.x *= xsc;
        rect.y *= ysc;

        return rect;
    }


    #endregion
}
