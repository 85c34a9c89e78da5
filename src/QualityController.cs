/*
 * When the high quality setting is chosen, Awake shows one object and hides another; otherwise
 * both keep their scene state.
 */
using UnityEngine;

public class QualityController : MonoBehaviour {

    public GameObject OnHighActive;
    public GameObject OnHighHide;

    private void Awake()
    {
        if (QualitySelect.selectQuality == SelectQuality.High)
        {
            OnHighActive.SetActive(true);
            OnHighHide.SetActive(false);
        }
    }
}
