/*
 * Declares a component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimeLineController : MonoBehaviour
{
}
