// Stand-in for the Google Mobile Ads plug-in: no ad network here; a banner keeps whether it was loaded, shown
// and destroyed, and the last one made (last) is where a test and the example see it.
namespace GoogleMobileAds.Api {
	public enum AdSize { Banner }
	public enum AdPosition { Top }
	public class AdRequest { public class Builder { public AdRequest Build() => new AdRequest(); } }
	public class BannerView {
		public static BannerView last;
		public bool loaded, shown, destroyed;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { last = this; }
		/// <summary>
		/// Marks loaded at once; the real plug-in loads asynchronously.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }
		public void Show() { shown = true; }
		public void Destroy() { destroyed = true; }
	}
}
