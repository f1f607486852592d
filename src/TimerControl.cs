using UnityEngine;

/// <summary>
/// Global access point, set in Awake like SoundControl.
/// </summary>
public class TimerControl : MonoBehaviour
{

    public static TimerControl instance;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    #region timer

    // Use this for initialization
    void Start()
    {

    }

    #endregion
}
