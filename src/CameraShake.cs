/*
 * Each frame, moves camTransform according to GameManager's game state. In READY and PLAY it
 * jitters around originalPos until the shake timer runs out; in TIMEOUT with deadZoomInShake set
 * it jitters around a fixed zoomed position. BOSS_APPEAR uses its own bossShake timer and clears
 * shake, and BOSS_DEAD makes the camera follow the boss head. In any other state, a set _gameOver
 * flag restores the rest position and orthographic size. Other code starts a shake by setting
 * shake or bossShake to a positive duration. OnEnable captures the rest pose, so it must run
 * before any shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    /// Transform of the GameObject you want to shake
    public Transform camTransform;

    // How long the object should shake for.
    public float shake = 0;

    /// <summary>
    /// Countdown for the boss-appearance shake; it counts down only while the state is BOSS_APPEAR.
    /// </summary>
    public float bossShake = 0f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;

    public float bossShakeAmount = 0.7f;

    /// <summary>
    /// Seconds of shake consumed per second: shake = 0.5 lasts about 0.5 s at 1.0 and about 0.25 s
    /// at 2.0.
    /// </summary>
    public float decreaseFactor = 1.0f;

    /// <summary>
    /// Overwritten in OnEnable with Camera.main's current orthographic size.
    /// </summary>
    public float originSize = 3.6f;

    public Vector3 bossZoominOriginalPos;

    Vector3 originalPos;
    /// <summary>
    /// Set in OnEnable to the fixed point (-2.6, -0.5, -10) and used as the TIMEOUT shake centre.
    /// </summary>
    Vector3 zoominOriginalPos;

    public bool deadZoomInShake = false;

    public bool _gameOver = false;
    /// <summary>
    /// Set true when bossShake runs out. On the next BOSS_APPEAR frame the camera snaps back once
    /// and the flag is cleared, so the reset doesn't repeat every frame.
    /// </summary>
    public bool _isBossShakeEnd = true;

    void Awake()
    {
    }

    void OnEnable()
    {
        _gameOver = false;
        // Every later shake offset and reset is measured from the position captured here.
        originalPos = camTransform.localPosition;
        originSize = Camera.main.orthographicSize;
        zoominOriginalPos = new Vector3(-2.6f, -0.5f, -10);
    }

    void Update()
    {
        if (GameManager.Instance._gameState == E.GAMESTATE.READY)
        {
            if (shake > 0)
            {
                // insideUnitSphere also jitters z, so the depth moves by up to shakeAmount too.
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                // Clamps a negative remainder to zero and snaps back to the rest position.
                shake = 0f;
                camTransform.localPosition = originalPos;
            }
        }
        else if (GameManager.Instance._gameState == E.GAMESTATE.PLAY)
        {
            if (shake > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shake = 0f;
                camTransform.localPosition = originalPos;
            }
        }
        else if (GameManager.Instance._gameState == E.GAMESTATE.TIMEOUT && deadZoomInShake)
        {
            if (shake > 0)
            {
                camTransform.localPosition = zoominOriginalPos + Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shake = 0f;
                camTransform.localPosition = zoominOriginalPos;
            }
        }
        else if(GameManager.Instance._gameState == E.GAMESTATE.BOSS_APPEAR)
        {
            // Clears the ordinary shake so it won't resume after the boss appearance ends.
            shake = 0;
            if (bossShake > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * bossShakeAmount;
                bossShake -= Time.deltaTime * decreaseFactor;

                if(bossShake <= 0)
                {
                    _isBossShakeEnd = true;
                }
            }
            else if(_isBossShakeEnd == true)
            {
                _isBossShakeEnd = false;
                bossShake = 0f;
                camTransform.localPosition = originalPos;
            }
            
        }
        else if (GameManager.Instance._gameState == E.GAMESTATE.BOSS_DEAD)
        {
            Vector3 bosshead = GameManager.Instance.GetBossHead();
            // Keeps the camera's own z and copies only the boss head's x and y each frame.
            camTransform.localPosition = new Vector3(bosshead.x, bosshead.y, camTransform.localPosition.z);
        }  
        else if (_gameOver == true)
        {
            camTransform.localPosition = originalPos;
            Camera.main.orthographicSize = originSize;
        }
    }
}
