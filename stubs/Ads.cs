// Stand-in for the rewarded-ad service: there is no ad network here, so no ad is shown and it
// is reported watched, unless a test sets watched to false.
public class Ads {

    public bool watched = true;

    public static Ads Instance { get; } = new Ads();

    public bool ShowRewardedAd() => watched;
}
