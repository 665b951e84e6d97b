/*
 * Shows or hides a lock overlay and toggles the attached Button's interactable state from the
 * unlocked flag; unlockButton sets the flag, then refreshes through SetButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinButton : MonoBehaviour
{
    public GameObject lockedButton;
    public bool unlocked;

    /// <summary>
    /// Both branches set interactable on a Button taken from this same GameObject, so one must be
    /// attached.
    /// </summary>
    public void SetButton()
    {
        if (unlocked)
        {
            lockedButton.SetActive(false);

            gameObject.GetComponent<Button>().interactable = true;
        }

        else
        {
            lockedButton.SetActive(true);

            gameObject.GetComponent<Button>().interactable = false;
        }
    }
    public void unlockButton()
    {
        unlocked = true;
        SetButton();
    }


}
