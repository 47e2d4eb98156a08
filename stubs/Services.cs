// Stand-ins for the ad (banner and interstitial) and analytics services: not the services. They
// print what they are asked to do; nothing more.
namespace Yozh.Admob.Banner {
    public class BannerPosition {
        public enum PositionType { LeftDown, RightTop }
    }
}

public static class ManagerGoogle {
    public static Yozh.Admob.Banner.BannerPosition.PositionType M_BANNER_POSITION;
    public static void f_BannerInit() { System.Console.WriteLine("ads: banner init"); }
    public static void f_InterInit() { System.Console.WriteLine("ads: interstitial init"); }
    public static void f_InterLoad() { System.Console.WriteLine("ads: interstitial load"); }
    public static void f_BannerPosition() { System.Console.WriteLine("ads: banner " + M_BANNER_POSITION); }
}

public class GoogleAnalytics {
    public static GoogleAnalytics Instance = new GoogleAnalytics();
    public void LogScreen(string title) { System.Console.WriteLine("analytics: " + title); }
}
