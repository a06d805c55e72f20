// Stand-in for AdsNetwork, the game's front to its ad networks: no network is reached, it prints
// which network's ad shows, and a rewarded ad plays to its end at once and grants its reward.
public static class AdsNetwork
{
	public static event Action IncentiveAdReward;

	public static void ShowNonIncentiveAd(string network) => Console.WriteLine("Ad (" + network + ") shows");

	public static void ShowIncentiveAd(string network)
	{
		Console.WriteLine("Rewarded ad (" + network + ") shows and plays to its end");
		IncentiveAdReward?.Invoke();
	}
}
