// Stand-in for the screen-blood asset's BleedBehavior: the blood amount the game sets (nothing is drawn).
public class BleedBehavior : UnityEngine.MonoBehaviour
{
    public static float BloodAmount;
}
