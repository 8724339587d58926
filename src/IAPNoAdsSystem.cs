/*
 * Marks the player as a no-ads buyer and saves the data through the player data service. It then
 * reads the data back and resolves with the stored copy.
 */
using RSG;

public class IAPNoAdsSystem
{
    public static bool CanApply(PlayerData playerData)
    {
        return playerData.noAds == false;
    }

    public static Promise<PlayerData> Apply(PlayerData playerData)
    {
        Promise<PlayerData> promise = new Promise<PlayerData>();

        // Set before the save and not undone if the save is rejected.
        playerData.noAds = true;

        PlayerDataService.SetPlayerData(playerData)
            .Then(()=> 
            {
                return PlayerDataService.GetPlayerData().Then(promise.Resolve).Catch(promise.Reject);
            })
            .Catch(promise.Reject); 

        return promise;
    }
}
