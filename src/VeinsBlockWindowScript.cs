/*
 * MonoBehaviour with empty Start and Update; Surgery4Controller shows and hides it.
 */
using UnityEngine;

public class VeinsBlockWindowScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
