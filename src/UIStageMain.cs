/*
 * Base for stage HUDs, holding the music source that UIStage mutes on pause.
 */
using UnityEngine;

public class UIStageMain : MonoBehaviour
{
    public AudioSource bgm;
    
    void Awake()
    {
    }
}
