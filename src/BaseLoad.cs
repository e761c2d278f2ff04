using UnityEngine;

/// <summary>
/// Base of the page controllers (UIController). It declares no Unity messages, so the
/// controllers' own Start, OnEnable and OnDisable are the ones called.
/// </summary>
public class BaseLoad : MonoBehaviour
{
}
