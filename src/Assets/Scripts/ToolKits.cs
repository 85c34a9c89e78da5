/*
 * Static helpers: map a screen point into a 1334×750 UI space centred on the screen, and destroy
 * every child of a transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolKits : MonoBehaviour
{
    public static Vector2 ScreenPosToUIPos(Vector2 screenpos)
    {
        Vector2 pos = new Vector2();
        pos.x = screenpos.x - Screen.width / 2;
        pos.y = screenpos.y - Screen.height / 2;


        Vector2 returnpos = new Vector2();
        // Example: on a 2668×1500 screen the top-right corner (2668, 1500) becomes (667, 375),
        // half the reference size in each direction.
        returnpos.x = pos.x / Screen.width * 1334;
        returnpos.y = pos.y / Screen.height * 750;


        return returnpos;
    }

    public static bool ClearChild(Transform parent)
    {
        foreach (Transform child in parent)
        {
            GameObject.Destroy(child.gameObject);
        }
        return true;
    }
}
