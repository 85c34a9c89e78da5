/*
 * Draws a two-digit number from digit sprites, using the absolute value.
 */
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
        // For 347 this gives ten = 4 and one = 7. The hundreds and the sign are not shown, and
        // NumberSprite needs at least ten entries.
        ten = Mathf.Abs(n) / 10 % 10;
        one = Mathf.Abs(n) % 10;
        tenimage.sprite = NumberSprite[ten];
        oneimage.sprite = NumberSprite[one];
    }
}
