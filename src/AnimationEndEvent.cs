/*
 * Public parameterless methods, callable as animation events, that destroy this GameObject or
 * switch it off if active.
 */
using UnityEngine;

public class AnimationEndEvent : MonoBehaviour {

    public void AnimationEndDestroy()
    {
        if (gameObject)
            Destroy(gameObject);
    }

    public void AnimationEndActiveFalse()
    {
        if (gameObject.activeSelf == true)
        {
            gameObject.SetActive(false);
        }
    }
}
