/*
 * Holds the premium flag in the static mPremium, shared by all code, and turns ads on or off
 * through the AdsController on the same object. The object survives scene loads. Premium hides the
 * banner; non-premium requests a banner and an interstitial.
 */
using UnityEngine;
using System.Collections;


public class mLeftRightLeft : MonoBehaviour
{
  private static bool mPremium;
  private AdsController controller;

  public static bool MPremium
  {
    get
    {
      return mPremium;
    }
    set
    {
      mPremium = value;
    }
  }
  // Use this for initialization
  void Awake ()
  {
    DontDestroyOnLoad (this);
    mPremium = false;
    Iab.init();
    controller = GetComponent<AdsController> ();
  }

  // Update is called once per frame
  void Update ()
  {
  }

  public void mPremiumFromAndroid (string getmPremium)
  {
    // Only the exact, case-sensitive string "true" means premium, and getmPremium must not be
    // null.
    mPremium = getmPremium.Equals ("true");
    if (mPremium)
    {
      if (controller.bannerView != null)
      {
        controller.bannerView.Hide ();
      }
    }
    else
    {
      controller.RequestBanner ();
      controller.RequestInterstitial ();
    }
  }

  IEnumerator WaitAndShowInterstitial ()
  {
    // Checks every 0.5 s until the interstitial is loaded, then shows it and requests the next
    // one.
    while (!controller.interstitial.IsLoaded ())
    {
      yield return new WaitForSeconds (0.5f);
    }
    controller.ShowInterstitial ();
    controller.RequestInterstitial ();
  }

  public void SetmPremiumToTrueFromAndroid ()
  {
    mPremium = true;
    controller.bannerView.Hide ();
    if (Application.loadedLevelName == "Setting")
    {
      GameObject removeAdsButton = GameObject.Find("removeAdsButtonPivot").transform.FindChild("removeAdsButton").gameObject;
      removeAdsButton.transform.FindChild("Text1").GetComponent<TextMesh>().text = GM.Text["thank"];
      removeAdsButton.transform.FindChild("Text2").GetComponent<TextMesh>().text = GM.Text["you"];
    }
  }
}
