using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Monetization = UnityEngine.Monetization;

/// <summary>
/// Shows Unity Ads placements: rewarded videos that pay 200 money, and plain videos shown on a
/// growing interval.
/// </summary>
public class InitializeAdsScript : MonoBehaviour
{
    //initialize id in Unity Ads
    string gameId = "YOUR_GAME_ID";

    //Rewarded Video Ad
    public string placementIdRewardedVideo = "rewardedVideo";

    //Video Ad
    public string placementId_video = "video";

    //testMode
    bool testMode = false;

    //Ad will show after this number 
    private int videosWatched = 2;

    //Counter for counting watching videos
    private int videos = 0;



    //Initialize Ads when game starts
    void Start()
    {
        Monetization.Monetization.Initialize(gameId, testMode);
    }


    //Rewarded video (after watching it the player gets 200$ - check AdFinished() function)
    //Funntion call on button
    public void ShowRewardedVideoAd(){StartCoroutine(WaitForAd(true));}

    //Video ad (show when player come to the lose screen after videosWatched variable)
    //Call in other scripts
    public void JustShowVideo()
    {
        videos++;

        // The threshold grows after each ad, so ads come on the 2nd call, then 3 calls later, then
        // 4 calls later, and so on.
        if (videosWatched <= videos)
        {
            //Reset videos
            videos = 0;
            videosWatched++;

            StartCoroutine(WaitForAd());
        }
            
    }

    //Wait for add result
    IEnumerator WaitForAd(bool reward=false)
    {
        string placementId = reward ? placementIdRewardedVideo : placementId_video;

        // Polls once per frame with no timeout; the coroutine waits until the placement is ready
        // or this object stops.
        while (!Monetization.Monetization.IsReady(placementId))
        {
            yield return null;
        }

        // The cast gives null for content that is not a show-ad placement, and then nothing is
        // shown.
        Monetization.ShowAdPlacementContent ad = Monetization.Monetization.GetPlacementContent(placementId) as Monetization.ShowAdPlacementContent;

        if(ad!=null)
        {
            // Only rewarded ads report a result; plain videos give nothing.
            if (reward) ad.Show(AdFinished);
            else ad.Show();
        }

    }

    //If ad finished (check result)
    void AdFinished(Monetization.ShowResult result)
    {
         // Skipped or failed views pay nothing.
         if (result == Monetization.ShowResult.Finished)
        {
            ScoreAndHealth.instance.AddMoney(200);
        }
    }

    //Ads for continue function

    //function call on button click (get ads when you die on the screen)
    public void ShowRewardedVideoAdContinue()
    {
       StartCoroutine(WaitForAdContinue());
    }

    //Wait for result
    IEnumerator WaitForAdContinue()
    {
        string placementId = placementIdRewardedVideo;

        while (!Monetization.Monetization.IsReady(placementId))
        {
            yield return null;
        }

        Monetization.ShowAdPlacementContent ad = Monetization.Monetization.GetPlacementContent(placementId) as Monetization.ShowAdPlacementContent;

        if (ad != null)
        {
            // The result is ignored; this callback only completes the show call.
            ad.Show(AdFinishedContinue);
        }

    }

    //Finish continue ads function - does nothing
    void AdFinishedContinue(Monetization.ShowResult result)
    {
    }
}
