// Stand-in for Unity Ads (UnityEngine.Monetization), an ad service that is not rebuilt: the placements are ready once
// it is initialized, and showing an ad prints a line and reports it watched to the end.
using System;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public class PlacementContent
    {
        public string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show(ShowAdFinishCallback finishCallback = null)
        {
            Console.WriteLine("Ad shown: " + placementId);
            finishCallback?.Invoke(ShowResult.Finished);
        }
    }

    public static class Monetization
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent { placementId = placementId };
    }
}
