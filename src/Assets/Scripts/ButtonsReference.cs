/*
 * Keeps button references behind a static instance. The first Awake sets it, and any later copy
 * only logs and leaves it unchanged.
 */
using UnityEngine.UI;
using UnityEngine;

public class ButtonsReference : MonoBehaviour
{
    public static ButtonsReference instance;

    public Button buttonToGame;
    public Button buttonToLose;

    private void Awake()
    {
        //check if instance already exists

        if (instance != null)
        {
            Debug.Log("One instance of ButtonsReference is already using");
            return;
        }

        instance = this;
    }
}
