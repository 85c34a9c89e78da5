// Stand-in for FinalIK (RootMotion.FinalIK): the BipedIK component type the player references.
namespace RootMotion.FinalIK
{
    public class BipedIK : UnityEngine.MonoBehaviour
    {
    }
}
