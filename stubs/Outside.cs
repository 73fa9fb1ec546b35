// Empty stand-ins for outside code the scripts name: the Standard Assets screen overlay effect (a
// renderer effect) and the Google Mobile Ads native ad (an ad service).
namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : UnityEngine.MonoBehaviour { }
}

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }
}
