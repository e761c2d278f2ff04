using UnityEngine;

/// <summary>
/// Marks a locked item; the unlock effect is placed at its position.
/// </summary>
public class LockIcon : MonoBehaviour
{
}
