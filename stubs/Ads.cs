// Stand-in for the ad network's SDK, which can't run here; it is not the SDK. It shows no ad: it
// logs what the game asks of it. AdDislike (src/) gets the SDK's types that it takes.
using UnityEngine;

public enum AdType { RewardVideo }

public class AdsTest
{
    public void InitAd(AdType type) { Debug.Log("ad: InitAd " + type); }

    public void LoadAd(AdType type) { Debug.Log("ad: LoadAd " + type); }

    public void ShowAd(AdType type) { Debug.Log("ad: ShowAd " + type); }
}

namespace ByteDance.Union
{
    public interface IDislikeInteractionListener
    {
    }

    public sealed class DislikeInteractionCallback : AndroidJavaProxy
    {
        readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener) : base("DislikeInteractionCallback")
        {
            this.listener = listener;
        }
    }
}

// The audio toolkit that home_start and home_bestscore name: nothing of it is used.
namespace AudioToolkit
{
}
