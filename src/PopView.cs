using UnityEngine;

/// <summary>
/// Base of the views that pop up when a tool is clicked.
/// </summary>
public class PopView : MonoBehaviour
{
}
