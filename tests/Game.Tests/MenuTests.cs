/*
 * Drives the splash, menu and space scenes end to end through GameRun. Each test starts a scene on
 * its own PlayerPrefs file and queues timed device lines, such as a click on a named object. It
 * then advances the engine with Run and checks the objects it finds, PlayerPrefs, the saved file
 * and the captured log. Environment variables and the culture that a test changes are put back in
 * finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Game.Tests;
using Xunit;

public class MenuTests
{
    const string Menu = "Scene - Menu", Space = "Scene - Space";
    static WeaponUnlockPanel Panel(string weapon) { return GameRun.Find("Panel " + weapon).GetComponent<WeaponUnlockPanel>(); }

    [Theory]
    [InlineData("de_DE.UTF-8", "Preview EN")]
    [InlineData("ru_RU.UTF-8", "Preview RU")]
    [InlineData("uk_UA.UTF-8", "Preview RU")]
    public void SplashPreviewFollowsLanguageThenMenuLoadsAt4s(string lang, string preview)
    {
        // LC_ALL picks the language: German falls back to the EN preview, and Russian and
        // Ukrainian both show RU.
        string old = Environment.GetEnvironmentVariable("LC_ALL");
        Environment.SetEnvironmentVariable("LC_ALL", lang);
        try
        {
            using var run = new GameRun("Scene - Splash");
            run.Run(3.9f);
            Assert.Equal(preview, GameRun.Find("Preview").GetComponent<Image>().sprite.name);
            Assert.Equal("Scene - Splash", Application.loadedLevelName);
            // The menu, at build index 1, must load somewhere between 3.9 s and 4.1 s.
            run.Run(0.2f);
            Assert.Equal(1, Application.loadedLevel);
            Assert.Equal(Menu, Application.loadedLevelName);
        }
        finally { Environment.SetEnvironmentVariable("LC_ALL", old); }
    }

    [Fact]
    public void SplashLoadOfGameAt7sIsRefusedAsNotInBuild()
    {
        using var run = new GameRun("Scene - Splash");
        // With this object inactive, the log must not name 'Game' up to 6.9 s. By 7.1 s it must
        // hold the not-in-build error, and the splash must still be loaded.
        GameRun.Find("Splash Scene").SetActive(false);
        run.Run(6.9f);
        Assert.DoesNotContain("'Game'", run.Log);
        run.Run(0.2f);
        Assert.Contains("Error: Scene 'Game' couldn't be loaded because it is not in the build settings.", run.Log);
        Assert.Equal("Scene - Splash", Application.loadedLevelName);
    }

    [Fact]
    public void ShopBuysThenSelectsOwnedWeaponWhichThePlayerCarries()
    {
        using var run = new GameRun(Menu, "Coins\t500");
        // Each Run below crosses one click: the Laser buy at 0.1 s, the Blaster and Laser
        // selections at 0.2 s and 0.3 s, and Test Level at 0.4 s.
        run.Device("0.1 click Panel Laser", "0.2 click Panel Blaster", "0.3 click Panel Laser", "0.4 click Test Level");
        // At 0.05 s nothing has been clicked yet.
        run.Run(0.05f);
        Assert.Equal("Active", Panel("Blaster").priceTextfield.text);
        Assert.Equal("Coins to buy: <i>500</i>", Panel("Laser").priceTextfield.text);
        Assert.Equal("Complete mission 5", Panel("Plasma").nameTextfield.text);
        // By 0.15 s the Laser has been bought with all 500 coins. The new balance is already in
        // the prefs file, and Laser has replaced Blaster as the active weapon.
        run.Run(0.1f);
        Assert.Equal(0, PrefsManager.Coins);
        Assert.Contains("Coins\t0", File.ReadAllLines(run.PrefsPath));
        Assert.Equal("Active", Panel("Laser").priceTextfield.text);
        Assert.Equal("Inactive", Panel("Blaster").priceTextfield.text);
        run.Run(0.1f);
        Assert.Equal("Active", Panel("Blaster").priceTextfield.text);
        GameObject shop = GameRun.Find("Weapon Shop"); // hidden and shown again, it still answers clicks
        shop.SetActive(false);
        shop.SetActive(true);
        run.Run(0.1f);
        Assert.Equal("Active", Panel("Laser").priceTextfield.text);
        run.Run(0.1f);
        // The Test Level click loads the space scene, where the player carries the selected Laser
        // as a child.
        Assert.Equal(Space, Application.loadedLevelName);
        Assert.Contains(GameRun.Children(GameRun.Find("Player").transform), t => t.name.StartsWith("Laser"));
    }

    [Theory]
    [InlineData("0", 5000)]
    [InlineData("0.05", 1999)]
    public void ShopRefusesLockedOrUnaffordableWeapon(string difficulty, int coins)
    {
        // Both cases, difficulty 0 with 5000 coins and difficulty 0.05 with 1999 coins, must leave
        // Plasma unbought, the coins untouched and Blaster active.
        using var run = new GameRun(Menu, "Difficulty\t" + difficulty, "Coins\t" + coins);
        run.Device("0.1 click Panel Plasma");
        run.Run(0.2f);
        Assert.Equal(coins, PrefsManager.Coins);
        Assert.False(Panel("Plasma").IsBought);
        Assert.Equal("Active", Panel("Blaster").priceTextfield.text);
    }

    [Fact]
    public void SettingsWindowsChangeAndKeepSettings()
    {
        using var run = new GameRun(Menu, "SFX\t0");
        GameObject exit = GameRun.Find("Exit Window");
        // All eight clicks land at 0.1 s. Coins must end at 1000 after +1000, +1000 and -1000, the
        // three difficulty steps must leave 0.01, and the exit window must end inactive.
        foreach (string b in new[] { "Music Off", "Coins +1000", "Coins +1000", "Coins -1000", "Difficulty +", "Difficulty +", "Difficulty -", "Exit No" })
            run.Device("0.1 click " + b);
        run.Run(0.2f);
        Assert.True(GameRun.Find("OST").GetComponent<AudioSource>().mute);
        Assert.Equal(1000, PrefsManager.Coins);
        Assert.Equal(0.01f, PrefsManager.Difficulty, 4);
        Assert.False(exit.activeSelf);

        // The SFX value saved as 0 carries into the space scene: every active pooled object and
        // the shooting point are muted. Setting PrefsManager.SFX to true then unmutes these
        // existing sources at once.
        run.Start("Scene - Space");
        run.Run(4f); // the ship fires in the waves: shots, muzzle flashes, hit effects
        AudioSource[] sfx = GameRun.Children(GameRun.Find("Pools").transform).Where(t => t.gameObject.activeSelf)
            .Append(GameRun.Find("Shooting Point").transform).Select(t => t.GetComponent<AudioSource>()).ToArray();
        Assert.True(sfx.Length > 2);
        Assert.All(sfx, s => Assert.True(s.mute));
        PrefsManager.SFX = true;
        Assert.All(sfx, s => Assert.False(s.mute));

        // Back in the menu, the music stays muted from the earlier click, and quitting is
        // requested only after Exit Yes.
        run.Start(Menu);
        run.Run(0.1f);
        AudioSource ost = GameRun.Find("OST").GetComponent<AudioSource>();
        Assert.True(ost.mute);
        Assert.False(Host.QuitRequested);
        run.Device("0.15 click Music On", "0.15 click Exit Yes");
        run.Run(1f);
        Assert.False(ost.mute);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void HangarTrafficParallaxAndFocus()
    {
        using var run = new GameRun(Menu);
        run.Device("0 tilt 0.5", "0 click Focus Shop");
        run.Run(1f);
        Transform hangar = GameRun.Find("Hangar").transform;
        Assert.Equal(2, hangar.childCount);
        RectTransform[] p = GameRun.Find("Hangar Parallax").GetComponent<HangarParalax>().hangarPlanes;
        Assert.InRange(p[0].anchoredPosition.x, 2f, 4.5f);
        // The three hangar planes must sit at x, 2x and 3x, with x between 2 and 4.5. The camera
        // must end between 2.5 and 3 on x, with a size between 3 and 3.5.
        Assert.Equal(2 * p[0].anchoredPosition.x, p[1].anchoredPosition.x, 3);
        Assert.Equal(3 * p[0].anchoredPosition.x, p[2].anchoredPosition.x, 3);
        Assert.InRange(Camera.main.transform.position.x, 2.5f, 3f);
        Assert.InRange(Camera.main.orthographicSize, 3f, 3.5f);
        Transform silhouette = hangar.GetChild(0);
        float x = silhouette.position.x;
        run.Run(0.5f);
        Assert.StartsWith("Ship Silhouette", silhouette.name);
        // Half a second later the first silhouette has moved 0.5 units, in either direction.
        Assert.Equal(0.5f, Math.Abs(silhouette.position.x - x), 3);
    }

    [Fact]
    public void LaunchFliesShipThenLoadsSpaceAndTestLevelLoadsItAtOnce()
    {
        using var run = new GameRun(Menu);
        run.Device("0.1 click Launch");
        // After Launch the ship is still in the menu at 1 s and the space scene is loaded by 3 s.
        // Test Level instead loads it within 0.01 s of its click.
        run.Run(1f);
        Assert.Equal(Menu, Application.loadedLevelName);
        Assert.True(GameRun.Find("Player Ship").transform.position.x > 1f);
        run.Run(2f);
        Assert.Equal(Space, Application.loadedLevelName);

        run.Start(Menu);
        run.Device("0.1 click Test Level");
        run.Run(0.11f);
        Assert.Equal(Space, Application.loadedLevelName);
    }

    [Fact]
    public void AdsCacheAndBannerShowsThenHidesOnDisable()
    {
        using var run = new GameRun(Menu);
        run.Run(0.1f);
        Assert.Contains("Initializing AdMob!", run.Log);
        Assert.Contains("Banner menu-banner shown at Bottom", run.Log);
        int seen = run.Log.Length;
        // Deactivating the banner must log the hide at once, so only the text after seen is
        // searched.
        GameRun.Find("AdMob Banner").SetActive(false);
        Assert.Contains("Banner menu-banner hidden", run.Log.Substring(seen));
    }

    [Fact]
    public void InterstitialFollowsRepeat()
    {
        using var run = new GameRun(Menu);
        run.Run(0.1f);
        CachedInterstitial ad = GameRun.Find("AdMob Setup").GetComponent<AdMobSetup>().Interstitials[0];
        // call(n) makes n calls, alternating the static show call and the event call. It returns
        // how often the whole log reports the ad as shown.
        Func<int, int> call = n =>
        {
            for (int i = 0; i < n; i++) if (i % 2 == 0) AdMobStatic.ShowInterstitial(0); else AdMobEvents.CallInterstitial(0);
            return run.Log.Split("Interstitial menu-interstitial shown").Length - 1;
        };
        Assert.Equal(1, call(0)); // AutoStart: call 1 of Repeat 3
        Assert.Equal(2, call(3)); // calls 2-4
        Assert.Equal(3, call(3)); // calls 5-7
        ad.Repeat = 0;
        // With Repeat 0, each of the three calls shows the ad.
        Assert.Equal(6, call(3));
        GameObject interstitial = GameRun.Find("AdMob Interstitial"); // hidden and shown again, it is still found
        interstitial.SetActive(false);
        interstitial.SetActive(true);
        Assert.Equal(7, call(1));
        ad.Repeat = -1;
        Assert.Equal(8, call(3));
    }

    [Fact]
    public void PromoXmlTurnsAdsOffOnlyForADatedOrInactiveEntry()
    {
        string body = null;
        // A listener on port 0 gets a free loopback port from the system. It is stopped so that
        // HttpListener can take the port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        Func<string, string, string, string> app = (name, date, active) =>
            "<promo><app name=\"" + name + "\" platform=\"Android\" showafterdate=\"" + date + "\" active=\"" + active + "\"/></promo>";
        using var http = new HttpListener();
        http.Prefixes.Add(url);
        http.Start();
        // The background thread answers every request with the current body. Once the listener is
        // disposed, GetContext throws and the catch ends the thread.
        new Thread(() =>
        {
            try { while (true) { HttpListenerContext c = http.GetContext(); byte[] b = Encoding.UTF8.GetBytes(body); c.Response.OutputStream.Write(b, 0, b.Length); c.Response.Close(); } }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        Environment.SetEnvironmentVariable("GAME_BUNDLE_ID", "com.test.shooter");
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Each case gives the promo XML, whether AdMob should end enabled, and the device
            // culture. Ads must go off for this bundle's entry with a future date and active 1, or
            // with a past date and active 0. They must stay on for a past date with active 1,
            // another bundle, cut-off XML and an entry with no date.
            foreach (var (xml, on, device) in new[] {
                (app("com.test.shooter", "2999-01-18", "1"), false, "en-US"), (app("com.test.shooter", "2000-01-01", "0"), false, ""),
                (app("com.test.shooter", "2100-01-18", "1"), false, "th-TH"), // a Buddhist-calendar device reads the same date
                (app("com.test.shooter", "2000-05-18", "1"), true, ""), (app("com.other.app", "2999-01-01", "0"), true, ""),
                ("<promo><app", true, ""), ("<promo><!-- apps --><app name=\"com.test.shooter\"/></promo>", true, "") })
            {
                // An empty name gives the invariant culture.
                CultureInfo.CurrentCulture = new CultureInfo(device);
                body = xml;
                Environment.SetEnvironmentVariable("GAME_PROMO_URL", url);
                using var run = new GameRun(Menu);
                run.Run(0.1f);
                Assert.Equal(on, GameRun.Find("AdMob Setup").GetComponent<AdMobSetup>().AdMobEnabled);
                Assert.Equal(on, run.Log.Contains("Initializing AdMob!"));
            }
        }
        finally { Environment.SetEnvironmentVariable("GAME_BUNDLE_ID", null); CultureInfo.CurrentCulture = culture; }
    }
}
