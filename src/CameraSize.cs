/*
 * Defines a MonoBehaviour whose Awake method has an empty body.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour
{
    void Awake ()
    {
        

    }
}
