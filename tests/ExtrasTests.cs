/*
 * Checks the smaller scene pieces on their own: the star counter's timing, house adverts fed
 * through AVHouseAdManager, the screenshot helper and the bloom pass. The house-ad checks replace
 * AVHouseAdManager.Manager first, because that static is shared by every test. They fill its
 * adverts by slot name, and GetXMLFromServer then raises advertImageDownloaded once per slot in
 * the order added. Results are read from what the components print to the console, captured in
 * printed.
 */
using UnityEngine;
using Xunit;

public class ExtrasTests : SceneTest {
	[Fact]
	public void StarsLightOneByOneUpToTheTarget() {
		starCounter stars = Add<starCounter>("Stars");
		stars.star1 = Add<tk2dSprite>("Star 1");
		stars.star2 = Add<tk2dSprite>("Star 2");
		stars.star3 = Add<tk2dSprite>("Star 3");
		EngineLoop.Frame();
		// Expected timing for three stars: star 1 gets sprite 10 by 0.3 s and 11 by 0.6 s, when
		// star 2 gets 10. Star 2 reaches 11 by 1.1 s, and star 3 gets 10 by 2.1 s, after which the
		// counter disables itself.
		stars.init(3);
		Run(0.3f);
		Assert.Equal(10, stars.star1.spriteId);
		Run(0.3f);
		Assert.Equal(11, stars.star1.spriteId);
		Assert.Equal(10, stars.star2.spriteId);
		Run(0.5f);
		Assert.Equal(11, stars.star2.spriteId);
		Run(1);
		Assert.Equal(10, stars.star3.spriteId);
		Assert.False(stars.enabled);
	}

	/// <summary>
	/// DynamicAds draws on the renderer and takes clicks through the collider. The 64×32 default
	/// icon is what shows before any advert loads.
	/// </summary>
	DynamicAds HouseAd(string slotPrefix, bool autoIncrement) {
		DynamicAds ad = Add<DynamicAds>("House Ad");
		ad.gameObject.AddComponent<MeshRenderer>();
		ad.gameObject.AddComponent<BoxCollider>();
		ad.defaultIcon = new Texture2D(64, 32);
		ad.adSlotPrefix = slotPrefix;
		ad.autoIncrementAd = autoIncrement;
		return ad;
	}

	/// <summary>
	/// Registers an advert under a slot in the shared manager and returns its 128×128 image, so the
	/// caller can check which advert is shown.
	/// </summary>
	static Texture2D Advert(string slot, string url) {
		AVHouseAd advert = new AVHouseAd { adURL = url, image = new Texture2D(128, 128) };
		AVHouseAdManager.Manager.adverts[slot] = advert;
		return advert.image;
	}

	[Fact]
	public void HouseAdShowsItsSlotOpensOnClickAndHidesToTheNextSlot() {
		AVHouseAdManager.Manager = new AVHouseAdManager();
		DynamicAds ad = HouseAd("Slot", true);
		ad.closeButton = new GameObject("Close");
		ad.closeButton.SetActive(false);
		EngineLoop.Frame();
		MeshRenderer mesh = ad.GetComponent<MeshRenderer>();
		Assert.Same(ad.defaultIcon, mesh.material.mainTexture);
		// Both scales are a hundredth of the texture size: the 64×32 icon gives 0.64 by 0.32, and
		// the 128×128 advert later gives 1.28 by 1.28. A press grows that by 1.1, to 1.408.
		Assert.Equal(new Vector3(0.64f, 1, 0.32f), ad.transform.localScale);
		Assert.False(ad.loadedAd);
		Texture2D first = Advert("Slot1", "com.evratro.trackracing3d"), second = Advert("Slot2", "com.evratro.other");
		// Slot1 is expected to load first, showing the close button at (0.64, 0.5, 0).
		AVHouseAdManager.Manager.GetXMLFromServer(true);
		Assert.Same(first, mesh.material.mainTexture);
		Assert.True(ad.loadedAd && ad.closeButton.activeSelf);
		Assert.Equal(new Vector3(0.64f, 0.5f, 0), ad.closeButton.transform.position);
		ad.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(new Vector3(1.408f, 1.1f, 1.408f), ad.transform.localScale);
		Assert.Contains("Analytics: House Ad Clicked / Slot1 / com.evratro.trackracing3d", printed.ToString());
		Assert.Contains("House ad: open com.evratro.trackracing3d from Slot1", printed.ToString());
		Assert.True(mesh.enabled);
		ad.gameObject.SendMessage("OnMouseUp");
		Assert.Equal(new Vector3(1.28f, 1, 1.28f), ad.transform.localScale);
		// In full-screen mode a click still opens the advert, but it hides the renderer and close
		// button and moves on to Slot2. Hide moves on again, and Slot1's image is expected back.
		ad.isFullScreen = true;
		printed.GetStringBuilder().Clear();
		ad.gameObject.SendMessage("OnMouseDown");
		Assert.Contains("House ad: open com.evratro.trackracing3d from Slot1", printed.ToString());
		Assert.False(mesh.enabled || ad.closeButton.activeSelf);
		Assert.Same(second, mesh.material.mainTexture);
		ad.Hide();
		Assert.Same(first, mesh.material.mainTexture);
	}

	[Fact]
	public void TheGamesOwnAdvertIsSkippedAndSlotsRotateWhileNoneLoads() {
		AVHouseAdManager.Manager = new AVHouseAdManager();
		// Slot1's URL is the one this test treats as the game's own, so Slot2 is expected instead.
		// When both slots carry it, the default icon stays.
		Texture2D other = Advert("Slot2", "com.evratro.other");
		Advert("Slot1", "com.evratro.hillclimb");
		DynamicAds ad = HouseAd("Slot", true);
		EngineLoop.Frame();
		Assert.Same(other, ad.GetComponent<MeshRenderer>().material.mainTexture);

		EngineLoop.Clear();
		AVHouseAdManager.Manager = new AVHouseAdManager();
		Advert("Slot1", "com.evratro.hillclimb");
		Advert("Slot2", "com.evratro.hillclimb");
		ad = HouseAd("Slot", true);
		EngineLoop.Frame();
		Assert.Same(ad.defaultIcon, ad.GetComponent<MeshRenderer>().material.mainTexture);

		EngineLoop.Clear();
		AVHouseAdManager.Manager = new AVHouseAdManager();
		Advert("Banner1", "com.evratro.first");
		Advert("Banner2", "com.evratro.second");
		ad = HouseAd("Banner", false);
		// This ad has no auto-increment or fallback, and the manager is emptied. It is expected to
		// ask for Banner2 first after about 5 s, and for Banner1 only after 15 s more. Once
		// Banner2 is back, it loads within another 15 s.
		ad.canUseFallback = false;
		EngineLoop.Frame();
		Assert.False(ad.loadedAd);
		AVHouseAdManager.Manager.adverts.Clear();
		Run(5.1f);
		Assert.Contains("'Banner2' was not found", printed.ToString());
		Assert.DoesNotContain("'Banner1'", printed.ToString());
		Run(15);
		Assert.Contains("'Banner1' was not found", printed.ToString());
		Texture2D second = Advert("Banner2", "com.evratro.second");
		Run(15);
		Assert.True(ad.loadedAd);
		Assert.Same(second, ad.GetComponent<MeshRenderer>().material.mainTexture);
	}

	[Fact]
	public void ScreenshotTogglesObjectsForOneFrame() {
		ScreenShooter shooter = Add<ScreenShooter>("Shooter");
		GameObject hud = new GameObject("HUD"), logo = new GameObject("Logo");
		logo.SetActive(false);
		shooter.notIncluded = new[] { hud };
		shooter.forceIncluded = new[] { logo };
		EngineLoop.Frame();
		// The capture takes a frame. On the next one the screenshot is printed, with the excluded
		// object hidden and the forced one shown; one frame later both are restored.
		shooter.capture();
		EngineLoop.Frame();
		Assert.Contains("screenshot screen_shoot_", printed.ToString());
		Assert.False(hud.activeSelf);
		Assert.True(logo.activeSelf);
		EngineLoop.Frame();
		Assert.True(hud.activeSelf);
		Assert.False(logo.activeSelf);
	}

	[Fact]
	public void BloomBlitsTheImageThroughItsMaterial() {
		BloomShader bloom = Add<BloomShader>("Camera");
		bloom.bloomMaterial = new Material { name = "Bloom" };
		// The source and destination names let the printed blit line show both textures and the
		// material.
		bloom.gameObject.SendMessage("OnRenderImage", new RenderTexture(800, 480) { name = "frame" }, new RenderTexture(800, 480) { name = "screen" });
		Assert.Contains("blit frame to screen through Bloom", printed.ToString());
	}
}
