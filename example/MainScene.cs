/*
 * Builds the Main scene's objects in the order their references need. The camera and event system
 * come first, then the options and view helper, the background, and the generator panel. After
 * that come the assets made from the panel's generators, the crypt, the popups, the HUD whose
 * buttons open those popups, and the tutorial that locks HUD and generator buttons. Components are
 * added with SceneKit's Add and Set, which take field names and values in pairs. Reusable parts
 * such as bubbles, rows, effects, dots and tutorial screens are turned into prefabs with
 * Host.MakePrefab before they are given to the components that reference them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The scene "Main", wired as the Unity scene would be. GameMaster is made last, so that every
/// other Start has run before it loads the game.
/// </summary>
public static class MainScene
{
	public static void Build()
	{
		// The MainCamera tag is what Unity's Camera.main looks for.
		GameObject camera = Object("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Object("EventSystem").AddComponent<EventSystem>();

		GameObject options = Object("GameOptions");
		Add<GameOptions>(options, "MusicSource", options.AddComponent<AudioSource>());
		Add<ViewHelper>(Object("ViewHelper"), "IconBloodDrop", Sprite("BloodIcon"), "IconInfluence", Sprite("InfluenceIcon"), "FillBarMaxMaterial", new Material { name = "FillBarMax" });

		BuildBackground();
		GameObject pages = Object("Pages");
		// BuildPanel returns minion, adept, duke and prince in that order; GameAssets takes only
		// the first three, so the prince appears in no mission or seal.
		Generator[] generators = BuildPanel(pages.transform);
		GameAssets assets = new GameAssets(generators[0], generators[1], generators[2]);
		// ItemProvider and MissionManager get the very arrays GameAssets built, so the items that
		// missions reward are the same objects the provider lists.
		Add<ItemProvider>(Object("ItemProvider"), "items", assets.Items);
		Add<MissionManager>(Object("MissionManager"), "Missions", assets.Missions);
		// The crypt needs assets.Seals, so it comes after GameAssets; DragController is added to
		// Pages only once both the panel page and the crypt page sit under it.
		BuildCrypt(pages.transform, assets);
		Add<DragController>(pages);

		// Popups come before the HUD because the HUD's buttons find each popup under the manager
		// with GetComponentInChildren. The tutorial comes after both the HUD and the panel, since
		// it puts its locks under the HUD and uses generator buttons.
		PopupManager popups = BuildPopups(assets);
		Transform hud = BuildHud(popups);
		BuildTutorial(generators, hud);
		Add<GameMaster>(Object("GameMaster"));
	}

	private static void BuildBackground()
	{
		// Mountains and clouds sit under one Parallax object raised 100 units, which carries the
		// ParallaxBackground component.
		GameObject parallax = Object("Parallax", null, 0, 100);
		Renderer("Mountains", parallax.transform, null).sprite = Sprite("Mountains", 2000, 1280);
		Renderer("Clouds", parallax.transform, null).sprite = Sprite("Clouds", 1600, 1280);
		parallax.AddComponent<ParallaxBackground>();

		GameObject bat = Renderer("Bat", null, "Bat").gameObject;
		// The bat becomes a prefab and is the only entry in the swarm's Prefabs, alongside its
		// start and end positions, scale and speed ranges and a 3 second spawn cooldown.
		Host.MakePrefab(bat);
		Add<VampireSwarming>(Object("Swarm", Object("Sky").transform), "StartPosition", new Vector2(-800, 200), "EndPosition", new Vector2(800, 400),
			"MinScale", 0.5f, "MaxScale", 1f, "Prefabs", new[] { bat }, "SpawnCooldown", 3f, "MinSpeed", 20000f, "MaxSpeed", 40000f);
	}

	private static Generator[] BuildPanel(Transform pages)
	{
		// Everything on the first page goes under the single Panel child of PanelManager.
		GameObject panelManager = Object("PanelManager", pages);
		panelManager.AddComponent<PanelManager>();
		GameObject panel = Object("Panel", panelManager.transform);
		panel.AddComponent<Panel>();

		// House price and capacity both use Exponential calculators, with arguments (100, 2) and
		// (10, 2).
		Add<House>(Object("House", panel.transform, 0, 350), "ResourceType", ResourceType.BLOOD, "priceCalculator", Exponential(100, 2), "capacityCalculator", Exponential(10, 2));
		// This one building button is the ShowButton of both the building view and the capacity
		// view; the PolygonCollider2D gives it a collider shaped from its sprite.
		SpriteButton buildingButton = Button<SpriteButton>("Building", panel.transform, "Building1", 0, 350);
		buildingButton.gameObject.AddComponent<PolygonCollider2D>();
		GameObject buildingView = Object("BuildingView", panel.transform, 0, 350);
		// Four building sprites, three tier spawn points at x -100, 0 and 100, and three effect
		// prefabs made by Effect.
		Add<HouseBuildingView>(buildingView, "ShowButton", buildingButton,
			"BuildingSprites", new[] { Sprite("Building1"), Sprite("Building2"), Sprite("Building3"), Sprite("Building4") },
			"BuildingTier1Spawn", Object("Tier1Spawn", buildingView.transform, -100, 0).transform,
			"BuildingTier2Spawn", Object("Tier2Spawn", buildingView.transform, 0, 50).transform,
			"BuildingTier3Spawn", Object("Tier3Spawn", buildingView.transform, 100, 0).transform,
			"BuildDustVFX", Effect("BuildDust"), "BuildHammerVFX", Effect("BuildHammer"), "BuildPlankVFX", Effect("BuildPlank"));

		// The capacity view hides its panel, which awakes first; the view's animator shows and hides it.
		GameObject capacityPanel = Object("CapacityPanel", panel.transform, 0, 200);
		GameObject capacityView = Object("CapacityView", panel.transform, 0, 200);
		Animator capacityAnimator = capacityView.AddComponent<Animator>();
		capacityAnimator.Bind("in", () => capacityPanel.SetActive(true));
		capacityAnimator.Bind("out", () => capacityPanel.SetActive(false));
		// Label, bar and buy button are children of the panel rather than of the view, so they are
		// shown and hidden with it through the animator bindings above.
		Add<HouseCapacityView>(capacityView, "CapacityLabel", Label("CapacityLabel", capacityPanel.transform), "FillBar", Bar("CapacityBar", capacityPanel.transform, 0, -30),
			"BuyButton", BuyButton<SpriteButton>("CapacityBuy", capacityPanel.transform, 150, 0), "ShowButton", buildingButton, "PanelParent", capacityPanel, "animator", capacityAnimator);

		// Slots are stacked 150 apart at y 100, -50, -200 and -350. Only the minion starts
		// unlocked, with an unlock price of zero; the duke produces influence, and the prince
		// costs influence and produces blood at 0.1.
		Generator minion = MakeGenerator(panel.transform, "Minion", 100, ResourceType.BLOOD, 1, 0.5f, true, Blood(0), Blood(10));
		Generator adept = MakeGenerator(panel.transform, "Adept", -50, ResourceType.BLOOD, 10, 2f, false, Blood(50), Blood(100));
		Generator duke = MakeGenerator(panel.transform, "Duke", -200, ResourceType.INFLUENCE, 5, 3f, false, Influence(100), Influence(100));
		Generator prince = MakeGenerator(panel.transform, "Prince", -350, ResourceType.BLOOD, 0.1, 5f, false, Influence(500), Influence(500));
		// The prince's GeneratorToProduce is the minion generator, so the minion must already
		// exist here.
		prince.GeneratorToProduce = minion;
		return new[] { minion, adept, duke, prince };
	}

	private static ParticleSystem Effect(string name)
	{
		// Each effect is its own root object, registered as a prefab before it is returned.
		ParticleSystem effect = Object(name).AddComponent<ParticleSystem>();
		Host.MakePrefab(effect.gameObject);
		return effect;
	}

	/// <summary>
	/// Builds a slot at height y holding the generator and its view. The level's base price is five
	/// times the generator price, e.g. Minion's Blood(10) gives a level price of 50 blood, and
	/// Duke's Influence(100) gives 500 influence.
	/// </summary>
	private static Generator MakeGenerator(Transform panel, string name, float y, ResourceType resource, double production, float tickRate, bool unlocked, Resource unlockPrice, Resource price)
	{
		GameObject slot = Object(name + "Slot", panel, 0, y);
		// The level price keeps the resource type of price; the tick rate and level price follow
		// Exponential(1, 0.8) and Exponential(1, 2).
		GeneratorLevel level = Set(new GeneratorLevel(), "baseTickRate", tickRate, "TickRateCalculator", Exponential(1, 0.8),
			"BasePrice", new Resource(price.Type, price.Amount * 5), "PriceCalculator", Exponential(1, 2));
		Generator generator = Add<Generator>(Object(name, slot.transform), "Name", name, "FlavorText", "A loyal " + name.ToLower(),
			"iconSmall", Sprite(name + "Small"), "iconLarge", Sprite(name + "Large"), "ResourceToProduce", resource, "baseProduction", production,
			"generatorLevel", level, "StartUnlocked", unlocked, "UnlockPrice", unlockPrice, "BasePrice", price, "PriceCalculator", Exponential(1, 1.15));

		GameObject view = Object(name + "View", slot.transform);
		// The buy button is a HoldableButton, and GetComponent hands that same button on as
		// FrameButton. Its name is name plus Buy, e.g. AdeptBuy, which BuildTutorial looks up in
		// Buttons.
		BuyButton buy = BuyButton<HoldableButton>(name + "Buy", view.transform, 200, 0);
		// CompactBubble runs once for each call here, so each generator gets its own compact
		// bubble prefab.
		Add<GeneratorView>(view, "NameLabel", Label(name + "Name", view.transform, "", -250, 20), "ProducersLabel", Label(name + "Count", view.transform, "", -250, -20),
			"ProductionLabel", Label(name + "Production", view.transform, "", -100, -20), "ProgressBar", Bar(name + "Bar", view.transform, -100, 20),
			"BuyButton", buy, "SpeedUpButton", BuyButton<SpriteButton>(name + "SpeedUp", view.transform, 300, 0), "FrameButton", buy.GetComponent<HoldableButton>(),
			"CharacterSheetButton", Button<SpriteButton>(name + "Sheet", view.transform, name + "Small", -320, 0),
			"ItemSlotsView", ItemSlots(name + "Item", view.transform, CompactBubble(), 50, -40),
			"Borders", new GeneratorBorders { active = Sprite("Frame"), inactive = Sprite("FrameInactive"), pressed = Sprite("FramePressed") });
		return generator;
	}

	private static ItemSlotsView ItemSlots(string name, Transform parent, ItemSlotBubble bubble, float x, float y)
	{
		// Makes two slot buttons 60 apart, at x 0 and 60, named name1 and name2. Each has its own
		// icon renderer, the locked sprite and the bubble prefab passed in, and both go into one
		// ItemSlotsView.
		GameObject slots = Object(name + "s", parent, x, y);
		ItemSlotView[] views = new ItemSlotView[2];
		for (int i = 0; i < views.Length; i++)
		{
			SpriteButton button = Button<SpriteButton>(name + (i + 1), slots.transform, "ItemSlot", i * 60, 0);
			views[i] = Add<ItemSlotView>(button.gameObject, "ItemSprite", Renderer(name + (i + 1) + "Icon", button.transform, null), "LockedSprite", Sprite("ItemSlotLocked"),
				"OpenMenuButton", button, "itemSlotBubblePrefab", bubble);
		}
		return Add<ItemSlotsView>(slots, "itemSlotViews", views);
	}

	/// <summary>
	/// The bubble parts that every item bubble has; the bubble object sits under the slot or item.
	/// </summary>
	private static T Bubble<T>(string name, float y = 175) where T : ItemDetailBubble
	{
		GameObject bubble = Object(name);
		// The 500 by 300 rect puts the bubble's lower edge at -150, so the arrow at -160 sits just
		// below it.
		bubble.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 300);
		T component = Add<T>(bubble, "Icon", Renderer(name + "Icon", bubble.transform, null, -150, 50), "BubbleArrow", Object(name + "Arrow", bubble.transform, 0, -160).transform,
			"TitleLabel", Label(name + "Title", bubble.transform, "", 0, 100), "DescriptionLabel", Label(name + "Description", bubble.transform, "", 0, 50),
			"PropertyLabel", Label(name + "Properties", bubble.transform, "", 0, 0), "CloseButton", Button<SpriteButton>(name + "Close", bubble.transform, "Close", 200, 120),
			"EmptySlotSprite", Sprite("EmptySlot"));
		// The bubble becomes a prefab, and its component is returned so that callers can still set
		// more fields on it, as CompactBubble and LargeBubble do.
		Host.MakePrefab(bubble);
		return component;
	}

	private static ItemSlotBubble CompactBubble()
	{
		ItemSlotBubbleCompact bubble = Bubble<ItemSlotBubbleCompact>("CompactBubble");
		return Set(bubble, "EquipButton", EquipButton("CompactEquip", bubble.transform));
	}

	private static SpriteButton EquipButton(string name, Transform bubble)
	{
		// The equip button gets a child label, and its name adds Label to the button name.
		SpriteButton button = Button<SpriteButton>(name, bubble, "Button", 0, -100);
		Label(name + "Label", button.transform);
		return button;
	}

	private static ItemViewInventory ItemView()
	{
		// A 100 by 100 inventory cell with an icon, a count label at its lower right and a frame
		// button, made into a prefab for ItemGrid.
		GameObject view = Object("InventoryItem");
		view.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		ItemViewInventory itemView = Add<ItemViewInventory>(view, "ItemSprite", Renderer("InventoryItemIcon", view.transform, null),
			"NumberOfItemsLabel", Label("InventoryItemCount", view.transform, "", 30, -30), "OpenDetailButton", Button<SpriteButton>("InventoryItemButton", view.transform, "ItemFrame"));
		Host.MakePrefab(view);
		return itemView;
	}

	private static ItemGridView ItemGrid(string name, Transform parent)
	{
		GameObject grid = Object(name, parent);
		// Each grid gets a new cell prefab and a GridLayoutGroup container one level below the
		// grid object.
		return Add<ItemGridView>(grid, "Container", Object(name + "Container", grid.transform).AddComponent<GridLayoutGroup>(), "ItemViewPrefab", ItemView());
	}

	private static PopupManager BuildPopups(GameAssets assets)
	{
		// Creates the manager with a scaling background and a raycast catcher, then every popup
		// under the same parent. The manager is returned so that BuildHud can find the popups by
		// type.
		GameObject manager = Object("Popups");
		GameObject background = Object("PopupBackground", manager.transform);
		SpriteRenderer backgroundRenderer = background.AddComponent<SpriteRenderer>();
		backgroundRenderer.sprite = Sprite("PopupBackground", 720, 1280);
		PopupManager popupManager = Add<PopupManager>(manager, "BackgroundAnimator", ScaleAnimator(background, "show", "hide"), "Background", backgroundRenderer,
			"RaycastCatcher", Object("RaycastCatcher", manager.transform));
		Transform parent = manager.transform;

		// The rewarded ad popup owns the ad boost: a BoostController on the AdBoost child uses
		// assets.AdBoost and shows time and multiplier through the BoostView beside it.
		PopupRewardedAd rewardedAd = Popup<PopupRewardedAd>("RewardedAdPopup", parent);
		GameObject adBoost = Object("AdBoost", rewardedAd.transform, 0, 100);
		BoostView adBoostView = Add<BoostView>(adBoost, "LabelTimer", Label("AdBoostTime", adBoost.transform), "LabelMultipliator", Label("AdBoostMultiplier", adBoost.transform, "", 100, 0));
		Add<BoostController>(adBoost, "BoostConfiguration", assets.AdBoost, "BoostView", adBoostView);
		Set(rewardedAd, "BoostController", adBoost.GetComponent<BoostController>(), "WatchAdButton", Button<SpriteButton>("WatchAd", rewardedAd.transform, "Button", 0, -100));

		// The ad, offline, intro and mission complete popups pass false and get no close button;
		// the offline, intro and mission complete popups have their own Collect or Accept buttons.
		PopupAdvertisment advertisment = Popup<PopupAdvertisment>("AdPopup", parent, false);
		Set(advertisment, "DurationInSeconds", 5, "TimerLabel", Label("AdTimer", advertisment.transform));

		PopupOfflineEarning offline = Popup<PopupOfflineEarning>("OfflinePopup", parent, false);
		// Blood is on the left and influence on the right, with the doubled amounts below; the x2
		// collect button uses the ButtonAd sprite.
		Set(offline, "BloodLabel", Label("OfflineBlood", offline.transform, "", -100, 50), "InfluenceLabel", Label("OfflineInfluence", offline.transform, "", 100, 50),
			"Bloodx2Label", Label("OfflineBloodX2", offline.transform, "", -100, -50), "Influencex2Label", Label("OfflineInfluenceX2", offline.transform, "", 100, -50),
			"CollectButton", Button<SpriteButton>("Collect", offline.transform, "Button", -100, -150), "CollectX2Button", Button<SpriteButton>("CollectX2", offline.transform, "ButtonAd", 100, -150));

		PopupDebug debug = Popup<PopupDebug>("DebugPopup", parent);
		Slider slider = Object("SkipTimeSlider", debug.transform, 0, 100).AddComponent<Slider>();
		// With Unity's default minValue of 0, the skip time slider spans 0 to 1.
		slider.maxValue = 1;
		Set(debug, "SkipTimeSlider", slider, "SkipTimeLabel", Label("SkipTimeLabel", debug.transform, "", 0, 50),
			"SkipTimeButton", Button<SpriteButton>("SkipTime", debug.transform, "Button", -100, 0), "SkipTimeButtonOffline", Button<SpriteButton>("SkipTimeOffline", debug.transform, "Button", 100, 0),
			"ResetGameButton", Button<SpriteButton>("ResetGame", debug.transform, "Button", 0, -100));

		PopupOptions options = Popup<PopupOptions>("OptionsPopup", parent);
		Set(options, "MusicToggleButton", Button<SpriteButton>("MusicToggle", options.transform, "Button", 0, 50), "MusicLabel", Label("MusicLabel", options.transform),
			"PrivacyButton", Button<SpriteButton>("Privacy", options.transform, "Button", 0, -50));

		PopupBeta beta = Popup<PopupBeta>("BetaPopup", parent);
		Set(beta, "FacebookButton", Button<SpriteButton>("Facebook", beta.transform, "Facebook", -150, 0), "TwitterButton", Button<SpriteButton>("Twitter", beta.transform, "Twitter", -50, 0),
			"BugReportButton", Button<SpriteButton>("BugReport", beta.transform, "Button", 50, 0), "FeedbackButton", Button<SpriteButton>("Feedback", beta.transform, "Button", 150, 0));

		PopupGameIntro intro = Popup<PopupGameIntro>("IntroPopup", parent, false);
		GameObject accept = Object("Accept", intro.transform, 0, -200);
		// Accept is a UI Button on an Image, unlike the SpriteButtons used elsewhere.
		accept.AddComponent<Image>().sprite = Sprite("Button");
		Set(intro, "AcceptButton", accept.AddComponent<Button>(), "PotatoAnimator", Object("Potato", intro.transform).AddComponent<Animator>());

		PopupGeneric generic = Popup<PopupGeneric>("GenericPopup", parent);
		Set(generic, "HeaderLabel", Label("GenericHeader", generic.transform, "", 0, 100), "MessageLabel", Label("GenericMessage", generic.transform));

		PopupMerchant merchant = Popup<PopupMerchant>("MerchantPopup", parent);
		GameObject rows = Object("MerchantRows", merchant.transform);
		// Merchant goes on the popup object itself, with a vertical layout container and the row
		// prefab from MerchantRow.
		Add<Merchant>(merchant.gameObject, "Container", rows.AddComponent<VerticalLayoutGroup>(), "ItemViewMerchantPrefab", MerchantRow());

		PopupItemInventory inventory = Popup<PopupItemInventory>("InventoryPopup", parent);
		// The inventory grid is not kept in a field of the popup; it exists only as the popup's
		// child.
		ItemGrid("InventoryGrid", inventory.transform);
		// The detail bubble is a plain ItemDetailBubble prefab, without the equip button that the
		// slot bubbles get.
		Set(inventory, "MerchantPrompt", Label("InventoryMerchantPrompt", inventory.transform, "Visit the merchant to buy items!"), "ItemViewDetailPrefab", Bubble<ItemDetailBubble>("DetailBubble"));

		PopupAchievement achievement = Popup<PopupAchievement>("AchievementPopup", parent);
		Set(achievement, "Container", Object("AchievementList", achievement.transform).AddComponent<VerticalLayoutGroup>(), "AchievmentViewPrefab", AchievementRow());

		PopupCryptSeals seals = Popup<PopupCryptSeals>("SealPopup", parent);
		Set(seals, "NameLabel", Label("SealName", seals.transform, "", 0, 200), "DescriptionLabel", Label("SealSacrifice", seals.transform, "", 0, 100),
			"UnlockButton", Button<SpriteButton>("SealUnlock", seals.transform, "Button", 0, -100), "Seal", Renderer("SealSprite", seals.transform, null, 0, 300),
			"SealNumber", Renderer("SealNumberSprite", seals.transform, null, 0, 300));

		PopupMissionComplete missionComplete = Popup<PopupMissionComplete>("MissionCompletePopup", parent, false);
		Set(missionComplete, "RewardIcon", Renderer("MissionRewardIcon", missionComplete.transform, null, 0, 100), "RewardLabel", Label("MissionRewardText", missionComplete.transform));
		// The collect button is a ButtonClosePopup aimed at this same popup, in place of the close
		// button that Popup would add.
		Button<ButtonClosePopup>("MissionCompleteCollect", missionComplete.transform, "Button", 0, -100, "PopupToClose", missionComplete);

		PopupCharacterSheet sheet = Popup<PopupCharacterSheet>("CharacterSheetPopup", parent);
		// The character sheet reuses ItemSlots, but with a large bubble, which adds an item grid
		// and a merchant prompt to the equip button.
		Set(sheet, "CharacterSprite", Renderer("SheetCharacter", sheet.transform, null, 0, 300), "TitleLabel", Label("SheetTitle", sheet.transform, "", 0, 200),
			"FlavorTextLabel", Label("SheetFlavor", sheet.transform, "", 0, 150), "DescriptionLabel", Label("SheetDescription", sheet.transform, "", 0, 100),
			"StatsLabelLeft", Label("SheetStatsLeft", sheet.transform, "", -150, 0), "StatsLabelRight", Label("SheetStatsRight", sheet.transform, "", 150, 0),
			"ItemSlotViews", ItemSlots("SheetItem", sheet.transform, LargeBubble(), -60, -200));

		return popupManager;
	}

	/// <summary>
	/// A popup hidden until its animator's "in" clip, with a close button where it may be closed.
	/// </summary>
	private static T Popup<T>(string name, Transform parent, bool closeButton = true) where T : Popup
	{
		GameObject popup = Object(name, parent);
		ScaleAnimator(popup);
		T component = popup.AddComponent<T>();
		if (closeButton)
		{
			Button<ButtonClosePopup>(name.Replace("Popup", "Close"), popup.transform, "Close", 300, 500, "PopupToClose", component);
		}
		return component;
	}

	private static ItemSlotBubble LargeBubble()
	{
		ItemSlotBubbleLarge bubble = Bubble<ItemSlotBubbleLarge>("LargeBubble");
		// The large bubble's grid and prompt sit under the bubble, so they become part of its
		// prefab.
		return Set(bubble, "EquipButton", EquipButton("LargeEquip", bubble.transform), "ItemGrid", ItemGrid("LargeBubbleGrid", bubble.transform),
			"MerchantPrompt", Label("LargeBubblePrompt", bubble.transform, "Visit the merchant to buy items!"));
	}

	private static ItemViewMerchant MerchantRow()
	{
		// Built from UGUI Image, Button and TextMeshProUGUI instead of SpriteButtons and world
		// labels; the price view is a child of the buy object.
		GameObject row = Object("MerchantItem");
		row.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 120);
		GameObject buy = Object("MerchantItemBuy", row.transform, 200, 0);
		buy.AddComponent<Image>().sprite = Sprite("Button");
		GameObject price = Object("MerchantItemPrice", buy.transform);
		PriceViewUI priceView = Add<PriceViewUI>(price, "CurrencySpriteImage", price.AddComponent<Image>(), "PriceLabel", Object("MerchantItemPriceLabel", price.transform).AddComponent<TextMeshProUGUI>());
		BuyButtonUI buyButton = Add<BuyButtonUI>(buy, "Button", buy.AddComponent<Button>(), "priceView", priceView);
		GameObject icon = Object("MerchantItemIcon", row.transform, -250, 0);
		ItemViewMerchant view = Add<ItemViewMerchant>(row, "BuyButton", buyButton, "Icon", icon.AddComponent<Image>(), "BoughtButtonSprite", Sprite("Bought"),
			"TitleLabel", UiLabel("MerchantItemTitle", row.transform), "DescriptionLabel", UiLabel("MerchantItemDescription", row.transform),
			"PropertyLabel", UiLabel("MerchantItemProperties", row.transform), "InventoryLabel", UiLabel("MerchantItemOwned", row.transform));
		Host.MakePrefab(row);
		return view;
	}

	private static TextMeshProUGUI UiLabel(string name, Transform parent)
	{
		return Object(name, parent).AddComponent<TextMeshProUGUI>();
	}

	private static AchievementView AchievementRow()
	{
		// A 600 by 120 row prefab with its icon on the left, the reward on the right, a progress
		// bar below and a claim button at the far right.
		GameObject row = Object("Achievement");
		row.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 120);
		AchievementView view = Add<AchievementView>(row, "DescriptionLabel", Label("AchievementText", row.transform), "Icon", Renderer("AchievementIcon", row.transform, null, -250, 0),
			"RewardIcon", Renderer("AchievementRewardIcon", row.transform, null, 150, 0), "RewardLabel", Label("AchievementReward", row.transform, "", 150, -30),
			"ProgressBar", Bar("AchievementProgress", row.transform, 0, -30), "ClaimButton", Button<SpriteButton>("AchievementClaim", row.transform, "Claim", 250, 0));
		Host.MakePrefab(row);
		return view;
	}

	private static void BuildCrypt(Transform pages, GameAssets assets)
	{
		// The crypt is the second page, 1280 to the right of the panel, and SealManager holds the
		// seals from GameAssets.
		GameObject crypt = Object("Crypt", pages, 1280, 0);
		Add<SealManager>(crypt, "Seals", assets.Seals);
		Add<CryptView>(crypt, "CryptSpriteRenderer", Renderer("CryptSprite", crypt.transform, "Crypt0", 0, 200),
			"CryptLevelSprites", new[] { Sprite("Crypt0"), Sprite("Crypt1"), Sprite("Crypt2"), Sprite("Crypt3") }, "Animator", crypt.AddComponent<Animator>());
		// One button per seal at x -200 plus 200 per index, so -200, 0 and 200 for three seals;
		// views share the indices of assets.Seals.
		SealView[] views = new SealView[assets.Seals.Length];
		for (int i = 0; i < views.Length; i++)
		{
			SpriteButton button = Button<SpriteButton>("SealButton" + (i + 1), crypt.transform, "SealFrame", -200 + i * 200, -100);
			// The button's own SpriteRenderer serves as the seal color, and a child renderer shows
			// the number.
			views[i] = Add<SealView>(button.gameObject, "SealButton", button, "SealColor", button.GetComponent<SpriteRenderer>(),
				"SealNumber", Renderer("SealNumber" + (i + 1), button.transform, null));
		}
		Add<SealViews>(Object("SealViews", crypt.transform), "Views", views);
	}

	private static Transform BuildHud(PopupManager popups)
	{
		GameObject hud = Object("Hud");
		GameObject inventory = Object("Inventory", hud.transform, 0, 580);
		Add<PlayerInventoryView>(inventory, "BloodLabel", Label("Blood", inventory.transform, "", -200, 0), "InfluenceLabel", Label("Influence", inventory.transform, "", 200, 0));
		// The animator sits on the inventory, but the trigger component lives on a separate
		// InventoryReveal object and fires show at INVENTORY_VISIBLE.
		Add<AnimateOnTutorialStep>(Object("InventoryReveal", hud.transform), "ShowAnimator", inventory.AddComponent<Animator>(), "AnimationTrigger", "show", "AnimateWhen", TutorialStepEnum.INVENTORY_VISIBLE);

		GameObject boost = Object("GlobalBoost", hud.transform, 0, 500);
		Add<GlobalBoostView>(boost, "LabelTimer", Label("BoostTime", boost.transform, "", 100, 0), "LabelMultipliator", Label("BoostMultiplier", boost.transform, "", 0, 0),
			"BoostIcon", Renderer("BoostIcon", boost.transform, "BoostX2", -100, 0), "BoostLabel", Label("BoostLabel", boost.transform, "Boost", -50, 0));

		GameObject notice = Object("AchievementNotice", hud.transform, 0, 400);
		Animator noticeAnimator = ScaleAnimator(notice, "show", "hide");
		// Each show schedules hide three seconds later through LeanTween, so the notice hides
		// itself.
		noticeAnimator.Bind("show", () => LeanTween.delayedCall(3f, () => noticeAnimator.SetTrigger("hide")));
		Add<AchievementNotificationView>(notice, "MissionDescriptionLabel", Label("AchievementNoticeText", notice.transform), "Animator", noticeAnimator);

		// The menu bar slides in at its tutorial step.
		GameObject menu = Object("MenuBar", hud.transform, 0, -580);
		// Reveal gives the menu bar show and showinstant clips; the separate trigger object fires
		// show at MENU_BAR_VISIBLE.
		Add<AnimateOnTutorialStep>(Object("MenuBarReveal", hud.transform), "ShowAnimator", Reveal(menu, "show", "showinstant"), "AnimationTrigger", "show", "AnimateWhen", TutorialStepEnum.MENU_BAR_VISIBLE);

		// Menu buttons sit 80 apart from x -300 to 260. Each one opens the popup of its type found
		// under the popup manager, so BuildPopups must have made every one of them.
		ButtonOpenPopup boostButton = OpenButton("BoostButton", menu.transform, -300, popups.GetComponentInChildren<PopupRewardedAd>());
		boostButton.gameObject.tag = "BoostButton";
		ButtonOpenPopup merchantButton = OpenButton("MerchantButton", menu.transform, -220, popups.GetComponentInChildren<PopupMerchant>());
		merchantButton.gameObject.tag = "MerchantButton";
		OpenButton("InventoryButton", menu.transform, -140, popups.GetComponentInChildren<PopupItemInventory>());
		ButtonOpenPopup achievementButton = OpenButton("AchievementButton", menu.transform, -60, popups.GetComponentInChildren<PopupAchievement>());
		// The achievement button also gets its own animator, plus normal and reward-unclaimed
		// sprites, each in a pressed form too.
		Add<AchievementNotificationButton>(achievementButton.gameObject, "Animator", achievementButton.gameObject.AddComponent<Animator>(), "Button", achievementButton,
			"ButtonSprite", Sprite("AchievementButton"), "ButtonSpritePressed", Sprite("AchievementButtonPressed"),
			"RewardUnclaimedButtonSprite", Sprite("AchievementButtonReward"), "RewardUnclaimedButtonSpritePressed", Sprite("AchievementButtonRewardPressed"));
		OpenButton("OptionsButton", menu.transform, 20, popups.GetComponentInChildren<PopupOptions>());
		OpenButton("BetaButton", menu.transform, 100, popups.GetComponentInChildren<PopupBeta>());
		OpenButton("DebugButton", menu.transform, 180, popups.GetComponentInChildren<PopupDebug>());
		OpenButton("IntroButton", menu.transform, 260, popups.GetComponentInChildren<PopupGameIntro>());

		// Only the boost and merchant buttons get tutorial locks here; the other menu buttons have
		// none.
		Add<UnlockButtonOnTutorialStep>(Object("BoostButtonLock", hud.transform), "ButtonToUnlock", boostButton, "UnlockWhen", TutorialStepEnum.BOOST_BUTTON_UNLOCKED);
		Add<UnlockButtonOnTutorialStep>(Object("MerchantButtonLock", hud.transform), "ButtonToUnlock", merchantButton, "UnlockWhen", TutorialStepEnum.MERCHANT_BUTTON_UNLOCKED);

		GameObject indicator = Object("PageIndicator", hud.transform, 0, -500);
		// The empty and filled dots are root objects turned into prefabs for the page indicator.
		SpriteRenderer empty = Renderer("Dot", null, "DotEmpty");
		SpriteRenderer filled = Renderer("DotFilled", null, "DotFilled");
		Host.MakePrefab(empty.gameObject);
		Host.MakePrefab(filled.gameObject);
		Add<PageIndicator>(indicator, "Empty", empty, "Filled", filled);
		return hud.transform;
	}

	private static ButtonOpenPopup OpenButton(string name, Transform parent, float x, Popup popup)
	{
		return Button<ButtonOpenPopup>(name, parent, name, x, 0, "PopupToOpen", popup);
	}

	/// <summary>
	/// Nine screens that use every condition type and set the steps that unlock buttons and reveal
	/// the menu bar.
	/// </summary>
	private static void BuildTutorial(Generator[] generators, Transform hud)
	{
		Generator minion = generators[0], adept = generators[1], duke = generators[2];
		GameObject tutorial = Object("Tutorial");
		// The potato screen also gets a blood particle system, and only the third config uses it.
		TutorialView screen = TutorialScreen("TutorialScreen");
		TutorialView potato = TutorialScreen("PotatoScreen");
		Add<TutorialScreenPotatoGrantBlood>(potato.gameObject, "ParticleSystemBlood", Object("BloodParticles", potato.transform).AddComponent<ParticleSystem>());

		// Most screens show once the previous one closes. Each screen's step is set from its
		// config, and NONE marks the screens that set no step.
		TutorialScreenConfig[] screens =
		{
			TutorialConfig(screen, "Welcome, Master! I am your humble potato. Tap Continue.", Asset<ConditionTutorialNewGame>(), Asset<ConditionTutorialClick>(), TutorialStepEnum.GAME_START, new Vector3(0, -300, 0)),
			TutorialConfig(screen, "Your Minions make blood. Buy two of them with MinionBuy.", Asset<ConditionTutorialPreviousScreenClosed>(),
				Asset<ConditionBuyGenerator>("GeneratorThisAppliesTo", minion, "numberOfGeneratorsToBuy", 2), TutorialStepEnum.INVENTORY_VISIBLE, arrow: new Vector3(200, 150, 0)),
			TutorialConfig(potato, "Here, Master, have some of my blood!", Asset<ConditionTutorialPreviousScreenClosed>(), Asset<ConditionOwnMinimumResource>("ResourceToOwn", Blood(150)), TutorialStepEnum.NONE),
			TutorialConfig(screen, "Speed up your Minions with MinionSpeedUp.", Asset<ConditionTutorialPreviousScreenClosed>(),
				Asset<ConditionSpeedupGenerator>("GeneratorThisAppliesTo", minion, "levelToReach", 1d), TutorialStepEnum.MINION_SPEED_ACTIVE),
			TutorialConfig(screen, "Enough blood to call an Adept! Tap AdeptBuy.", Asset<ConditionResourceReached>("ResourceToReach", Blood(200)),
				Asset<ConditionUnlockGenerator>("GeneratorThisAppliesTo", adept), TutorialStepEnum.ADEPT_VISIBLE),
			TutorialConfig(screen, "Swipe left to see the crypt.", Asset<ConditionTutorialPreviousScreenClosed>(), Asset<ConditionSwipe>(), TutorialStepEnum.MENU_BAR_VISIBLE, alignment: ScreenAlignment.TOP),
			TutorialConfig(screen, "The Duke brings you influence. Spend it at the merchant: tap MerchantButton.", Asset<ConditionGeneratorUnlocked>("GeneratorThisAppliesTo", duke),
				Asset<ConditionMerchantButtonPressed>(), TutorialStepEnum.MERCHANT_BUTTON_UNLOCKED, alignment: ScreenAlignment.BOTTOM),
			TutorialConfig(screen, "A fine purchase! Now tap BoostButton.", Asset<ConditionBuyUpgrade>(), Asset<ConditionBoostButtonPressed>(), TutorialStepEnum.BOOST_BUTTON_UNLOCKED),
			TutorialConfig(screen, "While a boost runs, your servants produce more.", Asset<ConditionBoostPopupShown>(), Asset<ConditionActivatedBoost>(), TutorialStepEnum.NONE),
		};
		// The configs are stored in one asset, and a single Continue button under the tutorial
		// serves all screens.
		Add<TutorialManager>(tutorial, "TutorialScreenConfigs", Asset<TutorialScreenConfigList>("TutorialScreenConfigs", screens),
			"ContinueButton", Button<SpriteButton>("Continue", tutorial.transform, "Continue", 0, -300));

		// These locks use the names MakeGenerator gave, MinionSpeedUp and AdeptBuy, so BuildPanel
		// must run first; they unlock at the steps of the fourth and fifth screens.
		Add<UnlockButtonOnTutorialStep>(Object("MinionSpeedUpLock", hud), "ButtonToUnlock", Buttons["MinionSpeedUp"], "UnlockWhen", TutorialStepEnum.MINION_SPEED_ACTIVE);
		Add<UnlockButtonOnTutorialStep>(Object("AdeptBuyLock", hud), "ButtonToUnlock", Buttons["AdeptBuy"], "UnlockWhen", TutorialStepEnum.ADEPT_VISIBLE);
	}

	private static TutorialView TutorialScreen(string name)
	{
		// Each screen holds its text, a hand with an animator child and an arrow, and becomes a
		// prefab that the configs point to.
		GameObject screen = Object(name);
		GameObject hand = Renderer(name + "Hand", screen.transform, "Hand").gameObject;
		Object(name + "HandAnimation", hand.transform).AddComponent<Animator>();
		TutorialView view = Add<TutorialView>(screen, "SpeechbubbleText", Label(name + "Text", screen.transform), "Hand", hand,
			"Arrow", Renderer(name + "Arrow", screen.transform, "Arrow").gameObject);
		Host.MakePrefab(screen);
		return view;
	}

	private static TutorialScreenConfig TutorialConfig(TutorialView prefab, string text, Condition show, Condition hide, TutorialStepEnum step,
		Vector3 hand = default, Vector3 arrow = default, ScreenAlignment alignment = ScreenAlignment.CENTER)
	{
		// The zero vector means no position. So the first screen's hand (0, -300, 0) gets the
		// trigger tap and rotation 0, while the second screen's arrow (200, 150, 0) gets rotation
		// 90 and an empty trigger.
		return new TutorialScreenConfig
		{
			TutorialScreenPrefab = prefab, TutorialText = text, ShowCondition = show, HideCondition = hide, HandPosition = hand,
			ArrowPosition = arrow, ArrowRotation = arrow == default ? 0 : 90, HandAnimationTrigger = hand == default ? "" : "tap",
			triggerTutorialStep = step, ScreenAlignment = alignment
		};
	}
}
