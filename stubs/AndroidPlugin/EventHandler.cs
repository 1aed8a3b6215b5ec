// Stand-in for the native plugin's callback receiver: every callback the game's handler overrides.
using System.Collections.Generic;

namespace AndroidPlugin
{
	public abstract class EventHandler {
		public virtual void Mmusia_onAsk4RateClickYes() {}
		public virtual void Mmusia_onAsk4RateClickNeverAgain() {}
		public virtual void Mmusia_onAsk4RateClickLater() {}
		public virtual void Mmusia_AppOfTheDayReady(string key) {}
		public virtual void GameServices_onSignInFailed() {}
		public virtual void GameServices_onSignInSucceeded() {}
		public virtual void GameServices_onSignInCanceled() {}
		public virtual void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData) {}
		public virtual void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) {}
		public virtual void GameServices_onAchievementsLoaded(int statusCode, List<GameServices.Achievements.Achievement> data) {}
		public virtual void GameServices_onSnapshotLoaded(byte[] data) {}
		public virtual void Inapp_onBillingSupported(string yesNo) {}
		public virtual void Inapp_onProductDetails(List<Inapp.ProductDetails> data) {}
		public virtual void Inapp_onPurchaseDetails(List<Inapp.PurchaseDetails> data) {}
		public virtual void Inapp_onPurchase(Inapp.PurchaseDetails data) {}
		public virtual void Adskit_onInterstitialAdClosed(int index) {}
		public virtual void Adskit_onInterstitialAdLoaded(int index) {}
	}
}
