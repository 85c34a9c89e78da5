/*
 * Flashes randomly chosen UI images in quick bursts: a coroutine picks one image per short random
 * wait, and each pick runs scale, fade and rotation tweens on it. A burst of 6 to 14 flashes plays
 * on start and on each middle-mouse press, since the int Random.Range excludes 15.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class GlitterController : MonoBehaviour
{
    public List<Image> glitterlist;
    void Start ()
    {
        StartCoroutine(StartAGlitter(Random.Range(6,15)));
    }
    void Update () 
    {
        if(Input.GetMouseButtonDown(2))
        {
            StartCoroutine(StartAGlitter(Random.Range(6,15)));
        }
    }

    public void Glitter(int i)
    {
        var glitter = glitterlist[i];
        // Each half of the flash takes 0.05s, so growing plus shrinking matches the 0.1s quarter
        // turn, after which the rotation snaps back to zero for the next flash.
        glitter.rectTransform.DOScale(new Vector3(1,1,1),0.05f).OnComplete(()=>{ 
            glitter.rectTransform.DOScale(new Vector3(0,0,0),0.05f);});
        glitter.DOColor(new Color(1,1,1,1),0.05f).OnComplete(()=>{ 
            glitter.DOColor(new Color(1,1,1,0),0.05f);});

            glitter.rectTransform.DOLocalRotate(new Vector3(0,0,90),0.1f).OnComplete(()=>{ 
            glitter.rectTransform.localEulerAngles = Vector3.zero;});

    }
    public IEnumerator StartAGlitter(int count)
    {
        for (int i = 0; i < count; i++) 
        {
            Glitter(Random.Range(0,glitterlist.Count));
            yield return new WaitForSeconds(Random.Range(0.03f,0.05f));
        }
    }
}
