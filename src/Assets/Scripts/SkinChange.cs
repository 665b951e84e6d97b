using UnityEngine.UI;
using UnityEngine;

//Function sets all values from other scripts according to player choice
public class SkinChange : MonoBehaviour
{

    //used in actual variant
    public Button UnlockRandomButton;
    public Color RandomButtonActive;
    public Color RandomButtonDisabled;
    public GameObject[] skins;
    public Image[] buttonsBorder;

    //images of the buttons
    public GameObject[] ButtonImages;

    //color for lighting the buttons
    public Color borderBlue;
    public Color borderRed;

    //Defines actual skin - check function Start()
    public int actNum =0;


    private void Start()
    {
        //Set up the skin buttons (locked ones can be unlocked randomly)
        for(int i=0 ; i<buttonsBorder.Length ; i++)
        {
            //set the value to every button
            buttonsBorder[i].GetComponent<SkinButton>().SetButton();

            // PlayerPrefs "Skin"+i: no key means locked, 1 means unlocked, 2 means the current
            // skin.
            if (PlayerPrefs.HasKey("Skin"+i))
            {
                buttonsBorder[i].GetComponent<SkinButton>().unlockButton();

                //if value is 2 then this is used one before we left the game
                if (PlayerPrefs.GetInt("Skin" + i) == 2)
                {
                    // actNum is set first, so SetSkin writes 1 to this same key and then 2 again.
                    actNum = i;
                    SetSkin(i);
                }
            }
        }
        UpdateUnlockRandomButtonUI();
        SetColorOfBorder();
    }

    //set skin for player
    public void SetSkin(int skinNum)
    {
        //the skin used before is no longer the used one (value 1 - only unlocked)
        PlayerPrefs.SetInt("Skin" + actNum, 1);

        //next player is actNum -> we save it to future need
        actNum = skinNum;

        //if we instantiate new skin set the actual skin position to the new skin instance position
        skins[skinNum].transform.position = Player.instance.rb.transform.position;

        //set actual skin not active
        Player.instance.rb.gameObject.SetActive(false);

        //set rigidbody of the skin instance
        Player.instance.rb = skins[skinNum].GetComponent<Rigidbody>();

        //set instance of the skin active
        skins[skinNum].SetActive(true);

        //set player to the camera
        CameraController.instance.player = skins[skinNum].gameObject;

        SetColorOfBorder();
        //mark this skin as the used one (value 2)
        PlayerPrefs.SetInt("Skin" + skinNum, 2);

    }

    //image components - show only the image of the actual skin
    private void SetButtonImage()
    {
        //sets the image
        for (int i=0; i<ButtonImages.Length; i++)
        {
            ButtonImages[i].SetActive(false);
        }

        // actNum indexes ButtonImages and buttonsBorder, so both need an entry for every skin.
        ButtonImages[actNum].SetActive(true);
    }


    //Set color for lighting the border of the button - in actual variant border becames colored to let player see which skin is used
    private void SetColorOfBorder()
    {
        SetButtonImage();

        for (int i = 0; i < buttonsBorder.Length; i++)
        {
            buttonsBorder[i].color = borderBlue;
        }

        buttonsBorder[actNum].color = borderRed;
    }

    //Update the unlock button - it is active only if some skin is still locked and the player has at least 1000 coins
    public void UpdateUnlockRandomButtonUI()
    {
        // Starts disabled, becomes enabled if any skin is still locked, and the money check below
        // can disable it again.
        UnlockRandomButton.interactable = false;
        UnlockRandomButton.GetComponent<Image>().color = RandomButtonDisabled;

        for (int i = 0; i < buttonsBorder.Length; i++)
        {
            if (!buttonsBorder[i].GetComponent<SkinButton>().unlocked)
            {
                UnlockRandomButton.GetComponent<Image>().color = RandomButtonActive;
                UnlockRandomButton.interactable = true;
            }
        }
        // 1000 is the same price that UnlockRandomSkin charges.
        if(ScoreAndHealth.instance.money<1000)
        {
            UnlockRandomButton.GetComponent<Image>().color = RandomButtonDisabled;
            UnlockRandomButton.interactable = false;
        }
    }

    //Pick the random choice but if is used, we need to pick new on, if all are used, set interactible = false
    public void UnlockRandomSkin()
    {
        int randomChoice;
        do
        {
            // This needs at least one locked skin, otherwise the loop never ends.
            // UpdateUnlockRandomButtonUI disables the button once none is left.
            randomChoice = Random.Range(0, buttonsBorder.Length);
        }

        while (buttonsBorder[randomChoice].GetComponent<SkinButton>().unlocked);

        buttonsBorder[randomChoice].GetComponent<SkinButton>().unlockButton();

        //Skin costs 1000$ -> we can edit if needed 
        ScoreAndHealth.instance.SubstractMoney(1000);
        // Runs after the charge, so the button reflects the new balance.
        UpdateUnlockRandomButtonUI();

        //Save the unlock button in PlayerPrefs bacjuse we dnt want to lose unlocked button after closing the game
        PlayerPrefs.SetInt("Skin" + randomChoice, 1);

    }

    //Reward for watching an ad
    public void AdWatchRewarded()
    {
        ScoreAndHealth.instance.AddMoney(200);
        UpdateUnlockRandomButtonUI();
    }

}
