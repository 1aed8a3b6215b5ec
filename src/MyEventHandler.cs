/*
 * Receives callbacks from the Android plugin and passes the few it handles to game objects,
 * leaving the rest as empty overrides. Sign-in results update the main menu's Google connection
 * state. A successful sign-in also opens the "SNAPSHOT" snapshot, and the loaded snapshot bytes go
 * to CloudManager. An app-of-the-day key goes to the AppOfTheDay component on a named scene
 * object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyEventHandler : AndroidPlugin.EventHandler
{
  public override void Mmusia_onAsk4RateClickYes()
  {
  }

  public override void Mmusia_onAsk4RateClickNeverAgain()
  {
  }

  public override void Mmusia_onAsk4RateClickLater()
  {
  }

  public override void Mmusia_AppOfTheDayReady(string key)
  {
    // The lookup is by exact GameObject name, so if the object is renamed or absent from the
    // current scene the key is silently dropped.
    GameObject o = GameObject.Find("NGUIButtonAppOfTheDayAndroid");
    if (o != null)
    {
      o.GetComponent<AppOfTheDay>().AppOfTheDayReady(key);
    }
  }

  public override void GameServices_onSignInFailed()
  {
    MainMenuUIEventHandler.Instance.SetGoogleConnection(false);
  }

  public override void GameServices_onSignInSucceeded()
  {
    MainMenuUIEventHandler.Instance.SetGoogleConnection(true);
    // Opening the snapshot only after sign-in succeeds is what later triggers
    // GameServices_onSnapshotLoaded, which hands the data to CloudManager.
    AndroidPlugin.GameServices.Snapshots.open("SNAPSHOT");
  }


  public override void GameServices_onSignInCanceled() {
    MainMenuUIEventHandler.Instance.SetGoogleConnection(false);
  }

  public override void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData)
  {
  }

  public override void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data)
  {
  }
	public override void GameServices_onAchievementsLoaded(int statusCode, List<AndroidPlugin.GameServices.Achievements.Achievement> data)
	{
	}


    //Inapp
    public override void Inapp_onBillingSupported(string yesNo)
    {
    }

	public override void Inapp_onProductDetails(List<AndroidPlugin.Inapp.ProductDetails> data)
	{
	}

	public override void Inapp_onPurchaseDetails(List<AndroidPlugin.Inapp.PurchaseDetails> data)
	{
	}

	public override void Inapp_onPurchase(AndroidPlugin.Inapp.PurchaseDetails data)
	{
	}
    //End Inapp


	public override void Adskit_onInterstitialAdClosed(int index)
	{
	}

	public override void Adskit_onInterstitialAdLoaded(int index)
	{
	}


	public override void GameServices_onSnapshotLoaded(byte[] data)
	{
        CloudManager.Instance.snapshotLoaded(data);
	}
}
