// Stand-in for the Unity Ads SDK's namespace (Advertisements), written for this project: the game imports the
// namespace but calls nothing in it, so it only needs to exist.
namespace Advertisements
{
	/// <summary>
	/// Placeholder so that the namespace exists.
	/// </summary>
	public static class AdvertisementsPlaceholder
	{
	}
}
