/*
 * Turns a fist's fire effect on or off by activating or deactivating its object.
 */
using UnityEngine;

//拳头上的火焰特效（暴击）
public class FireController : MonoBehaviour
{
    public GameObject fire;

    public void StartFire()
    {
        fire.SetActive(true);
    }

    public void EndFire()
    {
        fire.SetActive(false);
    }
}
