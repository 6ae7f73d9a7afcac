/*
 * Health bar that shows a fraction by scaling the _hp transform along x.
 */
using UnityEngine;

public class EnemyHP : MonoBehaviour {

    /// <summary>
    /// The setter clamps to 0 to 1, so 1.4 becomes 1 and -0.2 becomes 0; the Vector2 gives a z
    /// scale of 0. The getter reads the x scale back.
    /// </summary>
    public float _amount
    {
        set
        {
            _hp.localScale = new Vector2(Mathf.Max(Mathf.Min(value, 1), 0), 1);
        }
        get
        {
            return _hp.localScale.x;
        }
    }

    [SerializeField]
    private float amount = 0;


    public Transform _hp;

    
}
