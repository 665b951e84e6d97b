using UnityEngine;

public class PauseController : MonoBehaviour
{
    public void PauseGame()
    {
        //when click on Pause, the Timescale is equal to 0 so game will stop
        Time.timeScale = 0;
    }

    public void UnPauseGame()
    {
        //when click on Back, the game has normal Timescale
        Time.timeScale = 1.0f;
    }
}
