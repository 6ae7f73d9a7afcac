/*
 * Formats a minute and second count as a two-digit "MM:SS" string and writes it into the linked UI
 * Text; it does no timing of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsCoolTime : MonoBehaviour {

    public Text _text;

    /// <summary>
    /// Values below 10 get a leading zero: TimerRun(3, 7) shows "03:07", and TimerRun(12, 45) shows
    /// "12:45".
    /// </summary>
    public void TimerRun(int Minute, int Second)
    {
        string strMinute = string.Empty;
        string strSecond = string.Empty;

        if (Minute < 10)
        {
            strMinute = string.Format("0{0}", Minute);
        }
        else
        {
            strMinute = string.Format("{0}", Minute);
        }

        if (Second < 10)
        {
            strSecond = string.Format("0{0}", Second);
        }
        else
        {
            strSecond = string.Format("{0}", Second);
        }
        _text.text = strMinute + ":" + strSecond;
    }
}
