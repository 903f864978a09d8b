// Stand-in for the EasyMobile ad SDK, not the SDK: prints the banner that it would show or hide.
using System;

namespace EasyMobile
{
    public enum BannerAdPosition
    {
        Top
    }

    public enum BannerAdSize
    {
        Banner
    }

    public static class AdManager
    {
        public static void ShowBannerAd(BannerAdPosition position, BannerAdSize size)
        {
            Console.WriteLine("Banner ad shown");
        }

        public static void HideBannerAd()
        {
            Console.WriteLine("Banner ad hidden");
        }
    }
}
