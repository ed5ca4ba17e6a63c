// The host's part: the Splash and Menu scenes as code, creating each scene's objects from the real
// classes and setting their Inspector fields as the scene files would.
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the Splash and Menu scenes object by object. Splash makes a camera, a canvas holding
    /// the preview image, and the SplashScene and Splash objects, with SplashScene given the two
    /// language previews. Menu adds the hangar camera, event system and music, then the hangar ship
    /// with its silhouette, cars and parallax planes. It adds two focus buttons, each wired by
    /// Focus to its own HangarFocus, plus the launch buttons, a shop panel for each weapon from
    /// Prefabs.Weapons backed by one WeaponsBank, the settings and exit windows, and ad objects
    /// that all point at one AdMob Setup. A promo URL from Settings turns on XML data and sets the
    /// cache's URL.
    /// </summary>
    public static class Scenes
    {
        public static void Splash()
        {
            Build.Camera();
            GameObject canvas = Build.UI("Canvas", null);
            Image preview = Build.UI("Preview", canvas.transform).Add<Image>();
            Build.Obj("Splash Scene").Add<SplashScene>(s => { s.img = preview; s.enPreview = Build.Sprite("Preview EN"); s.ruPreview = Build.Sprite("Preview RU"); });
            Build.Obj("Splash").Add<Splash>();
        }

        public static void Menu()
        {
            GameObject camera = Build.Camera();
            camera.Add<HangarCamera>();
            Build.Obj("EventSystem").Add<EventSystem>();
            Build.Obj("OST").Add<AudioSource>(a => a.clip = Build.Sound("Menu Theme")).gameObject.Add<OST>();

            // The hangar: the ship, its background traffic and the tilt parallax.
            GameObject ship = Build.Obj("Player Ship").At(0f, -0.5f);
            ship.transform.localScale = new Vector3(2f, 2f, 1f);
            ship.Add<SpriteRenderer>();
            ship.Add<Animator>();
            Build.Obj("Engine Fire", ship.transform).SetActive(false);
            GameObject silhouette = Build.Prefab("Ship Silhouette");
            silhouette.Add<SpriteRenderer>();
            var cars = new[] { Build.Prefab("Car 1"), Build.Prefab("Car 2") };
            foreach (GameObject car in cars) car.Add<SpriteRenderer>();
            Build.Obj("Hangar").Add<Hangar>(h => { h.player = ship; h.tunnel = Build.Obj("Tunnel"); h.shipSilhouette = silhouette; h.hangarCars = cars; });
            GameObject canvas = Build.UI("Canvas", null);
            var planes = new RectTransform[3];
            for (int i = 0; i < planes.Length; i++) planes[i] = (RectTransform)Build.UI("Hangar Plane " + (i + 1), canvas.transform).transform;
            Build.UI("Hangar Parallax", canvas.transform).Add<HangarParalax>(p => p.hangarPlanes = planes);
            Focus("Focus Shop", canvas, new Vector3(3f, 0f, -10f), 3f);
            Focus("Focus Ship", canvas, new Vector3(0f, 0f, -10f), 5f);
            Build.Button("Launch", canvas.transform, MenuEvents.LaunchShip);
            LoadTestLevel test = Build.Obj("Test Level Loader").Add<LoadTestLevel>();
            Build.Button("Test Level", canvas.transform, test.CommenceLaunch);

            // The weapon shop: a panel for each weapon prefab of the bank.
            GameObject[] weapons = Prefabs.Weapons(new List<GameObject>());
            WeaponsBank bank = Build.Obj("Weapons Bank").Add<WeaponsBank>(b => b.weapons = weapons);
            GameObject shop = Build.UI("Weapon Shop", canvas.transform);
            foreach (GameObject weapon in weapons)
            {
                Button panel = Build.Button("Panel " + weapon.name, shop.transform);
                Text title = Build.Label("Name", panel.transform);
                Text price = Build.Label("Price", panel.transform);
                panel.gameObject.Add<WeaponUnlockPanel>(p => { p.weapon = weapon.GetComponent<Weapon>(); p.nameTextfield = title; p.priceTextfield = price; });
            }
            shop.Add<WeaponsUnlockManager>(m => m.weaponBank = bank);

            // The settings windows.
            GameObject ost = Build.UI("OST Window", canvas.transform);
            ost.Add<OST_Window>(w =>
            {
                w.textON = Build.Label("Music On Label", ost.transform, "ON");
                w.textOFF = Build.Label("Music Off Label", ost.transform, "OFF");
                w.buttonON = Build.Button("Music On", ost.transform);
                w.buttonOFF = Build.Button("Music Off", ost.transform);
            });
            GameObject coins = Build.UI("Coins Window", canvas.transform);
            coins.Add<CoinsWIndow>(w => { w.buttonON = Build.Button("Coins +1000", coins.transform); w.buttonOFF = Build.Button("Coins -1000", coins.transform); });
            GameObject difficulty = Build.UI("Difficulty Window", canvas.transform);
            difficulty.Add<DifficultyWindow>(w => { w.buttonON = Build.Button("Difficulty +", difficulty.transform); w.buttonOFF = Build.Button("Difficulty -", difficulty.transform); });
            GameObject exit = Build.UI("Exit Window", canvas.transform);
            exit.Add<Image>();
            // The window's own button closes it, as its Inspector wires it.
            exit.Add<Button>().onClick.AddListener(() => exit.SetActive(false));
            exit.Add<ExitWindow>(w => { w.buttonYes = Build.Button("Exit Yes", exit.transform); w.buttonNo = Build.Button("Exit No", exit.transform); });

            // The ads: setup, cache, banner and interstitial.
            GameObject setup = Build.Obj("AdMob Setup");
            setup.Add<AdMobSetup>(s =>
            {
                s.AdMobEnabled = true;
                s.useXmlData = Settings.PromoUrl != null;
                s.Banners = new[] { new CachedBanner { BannerPosition = AdPosition.Bottom, AdSize = BannerSizes.SmartBanner, AndroidBanner = "menu-banner" } };
                s.Interstitials = new[] { new CachedInterstitial { Repeat = 3, AndroidInterstitial = "menu-interstitial" } };
            });
            Build.Obj("AdMob Cache").Add<AdMobCacheHere>(c => { c.SETUP = setup; if (Settings.PromoUrl != null) c.phpUrl = Settings.PromoUrl; });
            Build.Obj("AdMob Banner").Add<AdMobShowBanner>(b => { b.SETUP = setup; b.BannerNumber = 0; });
            Build.Obj("AdMob Interstitial").Add<AdMobShowInterstitial>(i => { i.SETUP = setup; i.InterstitialNumber = 0; i.AutoStart = true; });
        }

        static void Focus(string name, GameObject canvas, Vector3 position, float size)
        {
            Button button = Build.Button(name, canvas.transform);
            HangarFocus focus = button.gameObject.Add<HangarFocus>(f => { f.targetPosition = position; f.targetCameraSize = size; });
            button.onClick.AddListener(focus.StartCameraFocusEvent);
        }
    }
}
