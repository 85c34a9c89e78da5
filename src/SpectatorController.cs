/*
 * Plays a crowd member's animation blend, starting from a set index and switching to a random one
 * every five seconds.
 */
using UnityEngine;

public class SpectatorController : MonoBehaviour {

    public int animatorindex;

    public float changetimer = 5;

    private Animator anim;
    void Start () {
        anim = GetComponent<Animator>();
        anim.SetFloat("Blend",animatorindex);
    }
	
	public void Update () {
        changetimer -= Time.deltaTime;
        if (changetimer < 0)
        {
            changetimer = 5;
            // The integer Random.Range gives a whole number from 0 to 3, and the timer restarts at
            // 5.
            anim.SetFloat("Blend",Random.Range(0, 4));
        }
	}
}
