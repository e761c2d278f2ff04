using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The points a stroke must pass near, in the local space of the drawing tool's parent.
/// </summary>
[Serializable]
public class ScribbleCheckData
{
    public List<Vector2> checkPoints = new List<Vector2>();
}
