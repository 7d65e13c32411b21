// Stand-in for the ad service's script (no ad network): doPopupShow counts the interstitials shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int interstitialsShown;

    public void doPopupShow()
    {
        interstitialsShown++;
    }
}
