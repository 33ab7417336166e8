using UnityEngine;

/// <summary>
/// Only the type of a serialized field in EventMessageTouchArea; nothing is called on it.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
}
