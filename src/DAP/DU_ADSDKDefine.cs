/*
 * Internal parameterless and error-code delegates for interstitial ad bridge callbacks.
 */
using UnityEngine;
namespace DAP
{
    internal delegate void DAPInterstitialAdBridgeExternalCallback();
    internal delegate void DAPInterstitialAdBridgeErrorExternalCallback(int errorCode);

}
