/*
 * Shows the in-app purchase market with the player and the catalog's IAP items. Pressing return
 * goes back to the previous state. When IAPSystem reports a completed purchase, the state shows a
 * coins popup, marks the session as having a purchase and applies the item to the player's coins.
 */
namespace GameStates
{
  public class IAPMarketState : BaseState
  {
    public override void Enter()
    {
      base.Enter();
      iapMarketScreenController.Show(game.player, game.catalog.iapItems);
      moreGamesPanelController.Show();
    }

    public override void Exit()
    {
      base.Exit();
      iapMarketScreenController.Hide();
    }

    // Events
    public void OnReturnButtonClickEvent()
    {
      // An interstitial is shown on leaving only if no purchase was made in this session.
      if (!game.level.session.hasMadePurchase)
      {
        AdSystem.Instance.ShowInterstitialVideo();
      }

      gameController.PreviousState();
    }

    public void OnProcessPurchaseEvent(string iapItemID)
    {
      var iapCatalogItem = game.catalog.GetIAPItemByID(iapItemID);

      popUpController.Show(new PopUpData(PopUpType.Info, "Extra Coins",
          "You've got " + iapCatalogItem.description + " to spend! How about trying a new car?", "Ok!",
          ResourcesSystem.Instance.GetIAPItemThumbByID(iapItemID), rateUsPanelController.Show));

      // The flag is set as soon as the purchase event arrives, so pressing return right afterwards
      // already skips the interstitial.
      game.level.session.hasMadePurchase = true;

      ApplyIAPSystems(iapCatalogItem);
    }

    // Add event listeners
    protected override void AddListeners()
    {
      IAPMarketScreenController.ReturnButtonClickEvent +=
          new IAPMarketScreenController.ReturnButtonClickEventHandler(OnReturnButtonClickEvent);
      IAPSystem.ProcessPurchaseEvent += new IAPSystem.ProcessPurchaseEventHandler(OnProcessPurchaseEvent);
    }

    // Remove event listeners
    protected override void RemoveListeners()
    {
      IAPMarketScreenController.ReturnButtonClickEvent -=
          new IAPMarketScreenController.ReturnButtonClickEventHandler(OnReturnButtonClickEvent);
      IAPSystem.ProcessPurchaseEvent -= new IAPSystem.ProcessPurchaseEventHandler(OnProcessPurchaseEvent);
    }

    private void ApplyIAPSystems(CatalogItem iapItem)
    {
      // The coin total resolved by IAPItemPurchaseSystem replaces the player's coins through
      // SetCoins, and failures are logged.
      IAPItemPurchaseSystem.Apply(iapItem)
      .Then(game.player.SetCoins)
      .Catch(UnityEngine.Debug.LogException);
    }
  }
}
