/*
 * Keeps a static reference to the scene's message UI, which blinks a stamina warning and sets the
 * bottom message text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MessageController : MonoBehaviour {

    public static MessageController _instance;
    public Text lackendurance;
    public Text bottomtext;

    public Tween tweener;
    public bool lackshowing = false;

    void Awake()
    {
        _instance = this;

        if (SellerioKit.IFEnglish)
        {
            lackendurance.text = "NO STAMINA!";
        }
    }

	/// <summary>
	/// lackshowing blocks overlapping blinks. The text goes to white, then 40% alpha, then white,
	/// then fades out, and the flag clears only when the last 0.4 s fade ends, about 1.3 s in
	/// total. Only that last tween is kept in tweener.
	/// </summary>
	public void ShowLackEnd()
    {
        if (!lackshowing)
        {
            lackshowing = true;
            lackendurance.DOColor(Color.white, 0.3f).OnComplete(() =>
            {
                lackendurance.DOColor(new Color(1, 1, 1, 0.4f), 0.3f).OnComplete(() =>
                {
                    lackendurance.DOColor(Color.white, 0.3f).OnComplete(() =>
                    {
                        tweener = lackendurance.DOColor(new Color(1, 1, 1, 0), 0.4f).OnComplete(() =>
                        {
                            lackshowing = false;
                        });
                    });

                });
            });
        }
    }

    public void ShowBottomMessage(string message)
    {
        bottomtext.text = message;
    }
	
}
