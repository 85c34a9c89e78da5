using UnityEngine;
using UnityEngine.UI;

public class BitmapNumber : MonoBehaviour {
    public Sprite[] NumberSprite;
    public int number;
    public int ten;
    public int one;
    public Image tenimage, oneimage;
    public void UpdateInfo(int n) {
        number = n;
        ten = int.Parse(n.ToString()[0].ToString());
        one = int.Parse(n.ToString()[1].ToString());
        tenimage.sprite = NumberSprite[ten];
        oneimage.sprite = NumberSprite[one];
    }
}
