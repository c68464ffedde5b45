/*
 * Each builder is registered under a scene name and runs when the engine loads that scene. It
 * calls Common first, then makes the scene's objects through Make and the helpers built on it,
 * setting component fields directly and wiring buttons and toggles to component methods. Templates
 * made from a bare new GameObject go through Engine.MakePrefab, and the result is stored in the
 * field the game code reads. Objects that a scene shows only later are built whole and then
 * deactivated.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using CardGameTypes;

/// <summary>
/// Builds each scene's objects as the scene would hold them, their fields set as the inspector
/// would, and gives each animator the events of its clips. The world is the screen: 1280 by 720,
/// origin at the bottom left.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These names are the ones that scene loads and changes use, such as Intro in Program and
	/// MainMenu in the Back button, so they must match exactly.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("MainMenu", MainMenuScene);
		Engine.RegisterScene("CardGame", CardGame);
		Engine.RegisterScene("Rewards", Rewards);
		Engine.RegisterScene("DeckManager", DeckManagerScene);
	}

	static void Intro()
	{
		Common();
		MediaPlayerCtrl player = Make("Video", null, 0, 0).AddComponent<MediaPlayerCtrl>();
		player.m_strFileName = "intro.mp4";
		GameObject screen = Make("Screen", null, 640, 360);
		screen.AddComponent<MeshRenderer>();
		// At 640, 360 the screen sits at the centre of the 1280 by 720 world; it gets its
		// MeshRenderer before VideoCopyTexture is pointed at the player.
		screen.AddComponent<VideoCopyTexture>().m_srcVideo = player;
		IntroManager intro = Make("IntroManager", null, 0, 0).AddComponent<IntroManager>();
		// IntroManager's player field is not public, so Set writes it by reflection; if that field
		// is renamed, GetField returns null and the call throws.
		Set(intro, "player", player);
		// With no key, MakeButton returns a plain Text, so the caption is set here; 1180, 40
		// places the button near the bottom right corner.
		MakeButton("Skip", Canvas(), 1180, 40, null, intro.GoToMenu).text = "Skip";
	}

	static void MainMenuScene()
	{
		Common();
		MainMenu menu = Make("MainMenu", null, 0, 0).AddComponent<MainMenu>();
		GameObject canvas = Canvas();
		MakeLabel("Title", canvas, 640, 600, "TheMoaningWords");
		MakeButton("Duels", canvas, 640, 400, "Duels", menu.StartCardGame);
		MakeButton("YourCards", canvas, 640, 300, "YourCards", menu.GoToDeckManager);
	}

	static void CardGame()
	{
		Common();
		GOFactory factory = Make("GOFactory", null, 0, 0).AddComponent<GOFactory>();
		factory.cardTemplate = CardPrefab();
		// Board adds its components to a fresh object, which then becomes the template; the
		// scene's own board below gets the same components at the same place, 640, 400.
		factory.boardTemplate = Engine.MakePrefab(Board(Make("BoardTemplate", null, 640, 400)));
		Board(MakeSprite("Board", null, 640, 400, "Sprites/board"));
		CG_GameManager manager = Make("GameManager", null, 0, 0).AddComponent<CG_GameManager>();
		// Both decks share the factory's card template; their rows at y -40 and y 840 each lie 440
		// units from the board's centre at y 400, the player's below and the computer's above.
		manager.playerDeck = Deck("PlayerDeck", -40, PlayerId.PLAYER1, factory.cardTemplate);
		manager.computerDeck = Deck("ComputerDeck", 840, PlayerId.PLAYER2, factory.cardTemplate);
		GameObject canvas = Canvas();
		manager.playerTurnPanel = MakeLabel("TurnPanel", canvas, 640, 400, "Yourturn").gameObject;
		// The clip named Show matches the trigger StartTurn sets and calls GoToNextState 1.5
		// seconds in; the panel starts inactive, so only StartTurn shows it.
		manager.playerTurnPanel.AddComponent<Animator>().AddEvent("Show", "GoToNextState", 1.5f);
		manager.playerTurnPanel.AddComponent<CG_PlayerTurnPanel>();
		manager.playerTurnPanel.SetActive(false);
		// The popup's Yes and No buttons sit 100 units left and right of its centre and 80 below
		// it; the popup stays hidden until Escape activates it.
		manager.quitPopup = MakeLabel("QuitPopup", canvas, 640, 400, "Areyousure").gameObject;
		CG_QuitPopup quitPopup = manager.quitPopup.AddComponent<CG_QuitPopup>();
		MakeButton("Yes", manager.quitPopup, -100, -80, "Yes", quitPopup.Yes);
		MakeButton("No", manager.quitPopup, 100, -80, "No", quitPopup.No);
		manager.quitPopup.SetActive(false);
		// Victory and game over are plain texts, not keyed labels; each clip calls OnAnimationEnd
		// after 2 seconds, and EndDuel activates one of the two.
		manager.victory = MakeText("Victory", canvas, 640, 400, "Victory").gameObject;
		manager.victory.AddComponent<Animator>().AddEvent("Enable", "OnAnimationEnd", 2f);
		manager.victory.AddComponent<CG_Victory>().victorySFX = Clip("victory");
		manager.victory.SetActive(false);
		manager.gameOver = MakeText("GameOver", canvas, 640, 400, "Game over").gameObject;
		manager.gameOver.AddComponent<Animator>().AddEvent("Enable", "OnAnimationEnd", 2f);
		manager.gameOver.AddComponent<CG_GameOver>().defeatSFX = Clip("defeat");
		manager.gameOver.SetActive(false);
		// DetailsPanel returns the panel already hidden, so it appears only through
		// DisplayCardDetails.
		manager.cardDetails = DetailsPanel(canvas);
	}

	static void Rewards()
	{
		Common();
		RewardsManager rewards = Make("RewardsManager", null, 0, 0).AddComponent<RewardsManager>();
		GameObject canvas = Canvas();
		// The reward card is a details panel without DetailsPanel's close button, and it is left
		// active.
		rewards.rewardCard = Details("RewardCard", canvas);
		// AddEvent returns the animator, so both clip events chain on one line: Appear and
		// Disappear each call their handler one second in.
		rewards.rewardCard.gameObject.AddComponent<Animator>().AddEvent("Appear", "OnCardAppearAnimFinished", 1f).AddEvent("Disappear", "OnCardDisappearAnimFinished", 1f);
		rewards.rewardCard.gameObject.AddComponent<CardAnim>();
		rewards.collectButton = MakeButton("Collect", canvas, 640, 80, "Collect", rewards.Collect).gameObject;
	}

	static void DeckManagerScene()
	{
		Common();
		Make("EventSystem", null, 0, 0).AddComponent<EventSystem>();
		// The slots are children of the deck at 240, 620, each 200 further right, so they stand at
		// x 240, 440, 640, 840 and 1040, centred on the screen's middle.
		GameObject deck = Make("Deck", null, 240, 620);
		DM_DeckSlot[] slots = new DM_DeckSlot[5];
		for (int i = 0; i < slots.Length; i++)
		{
			GameObject slot = MakeSprite("Slot" + i, deck, i * 200, 0, null);
			slot.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
			// Each slot serves as its own thumb background, and the 100 by 100 collider covers its
			// square.
			Thumb(slot).background = slot;
			slots[i] = slot.AddComponent<DM_DeckSlot>();
		}
		GameObject list = Make("CardList", null, 0, 430);
		list.AddComponent<BoxCollider2D>().size = new Vector2(0, 100);
		// The card list row at y 430 holds cards 100 units wide, spaced 20 apart, in a row 100
		// tall.
		DM_CardListScroll listScroll = Scroll<DM_CardListScroll>(list, 100, 20, 100);
		listScroll.tickSound = Clip("tick");
		DM_CardList cardList = list.AddComponent<DM_CardList>();
		// The thumb template is a bare object with no position set; it gets the thumb parts and a
		// background child, then becomes the list's prefab.
		GameObject thumb = new GameObject("Thumb");
		Thumb(thumb).background = MakeSprite("Background", thumb, 0, 0, null);
		cardList.cardThumb = Engine.MakePrefab(thumb);
		GameObject selected = Make("CardSelected", null, 0, 150);
		selected.AddComponent<BoxCollider2D>().size = new Vector2(0, 300);
		// The selected card row at y 150 uses cards 300 wide with no space between, and keeps no
		// reference to its scroll.
		Scroll<DM_CardSelectedScroll>(selected, 300, 0, 300);
		DM_CardSelected cardSelected = selected.AddComponent<DM_CardSelected>();
		cardSelected.cardPreview = PreviewPrefab();
		GameObject canvas = Canvas();
		// At x 1380 the filter panel starts past the right edge of the 1280-wide screen.
		DM_CardFilter filter = Make("FilterPanel", canvas, 1380, 400).AddComponent<DM_CardFilter>();
		filter.filterLevels = new Toggle[5];
		for (int i = 0; i < 5; i++)
		{
			// The level toggles, Level1 to Level5, run down the panel at y 120, 80, 40, 0 and -40,
			// with no text.
			filter.filterLevels[i] = MakeToggle(MakeText("Level" + (i + 1), filter.gameObject, 0, 120 - i * 40, null).gameObject);
		}
		filter.capacityFilter = MakeToggle(MakeLabel("Capacity", filter.gameObject, 0, -80, "Capacity").gameObject);
		MakeButton("Filters", canvas, 1220, 520, "Filters", filter.TogglePanelVisibility);
		Text quantity = MakeText("Quantity", canvas, 640, 510, null);
		MessagePopup popup = Make("MessagePopup", canvas, 640, 360).AddComponent<MessagePopup>();
		popup.gameObject.AddComponent<Animator>();
		popup.message = MakeText("Message", popup.gameObject, 0, 0, null);
		DM_SecretFile secretFile = Make("SecretFile", canvas, 640, 360).AddComponent<DM_SecretFile>();
		secretFile.content = MakeText("Content", secretFile.gameObject, 0, 0, null);
		// The secret file's Ok button only hides it again; the file itself starts hidden.
		MakeButton("CloseSecretFile", secretFile.gameObject, 0, -150, "Ok", () => secretFile.gameObject.SetActive(false));
		secretFile.gameObject.SetActive(false);
		CardDetails details = DetailsPanel(canvas);
		MakeButton("Back", canvas, 80, 40, "Back", () => ScreenFader.GetInstance().EndScene("MainMenu"));
		// The manager is made last, once every part handed to its fields exists.
		DeckManager manager = Make("DeckManager", null, 0, 0).AddComponent<DeckManager>();
		manager.dropSound = Clip("drop");
		manager.cardList = cardList;
		manager.cardSelected = cardSelected;
		manager.cardFilter = filter;
		manager.deckSlots = slots;
		manager.cardDetails = details;
		manager.secretFile = secretFile;
		manager.messagePopup = popup;
		manager.quantityText = quantity;
		foreach (Toggle toggle in filter.filterLevels)
		{
			// Every level toggle and the capacity toggle call OnFiltersChanged on any change,
			// whether the toggle turned on or off.
			toggle.onValueChanged.AddListener(isOn => manager.OnFiltersChanged());
		}
		filter.capacityFilter.onValueChanged.AddListener(isOn => manager.OnFiltersChanged());
	}

	/// <summary>
	/// What every scene holds: the sound manager, with a beep source of its own, and the screen fader.
	/// </summary>
	static void Common()
	{
		// Every builder calls this first, so each scene gets its own sound manager and fader; the
		// beep source sits on the manager's own object, while effects and music play from two
		// children.
		GameObject sound = Make("SoundManager", null, 0, 0);
		AudioSource beep = sound.AddComponent<AudioSource>();
		beep.clip = Clip("beep");
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.beepSource = beep;
		soundManager.sfxSource = Make("SFX", sound, 0, 0).AddComponent<AudioSource>();
		soundManager.musicSource = Make("Music", sound, 0, 0).AddComponent<AudioSource>();
		Make("ScreenFader", null, 0, 0).AddComponent<ScreenFader>();
	}

	static GameObject Board(GameObject a_board)
	{
		// The walls are added first so the board can hold them; the object is returned so the call
		// can nest inside MakePrefab.
		CG_Walls walls = a_board.AddComponent<CG_Walls>();
		a_board.AddComponent<CG_Board>().walls = walls;
		return a_board;
	}

	static CG_Deck Deck(string a_name, float a_y, PlayerId a_owner, GameObject a_cardTemplate)
	{
		GameObject deck = Make(a_name, null, 0, a_y);
		deck.AddComponent<BoxCollider2D>().size = new Vector2(0, 200);
		// Scroll turns paging and scrolling on, and both are turned off again here; the cards are
		// 200 wide, 7 apart, in a row 200 tall.
		ScrollWithDragAndDrop scroll = Scroll<ScrollWithDragAndDrop>(deck, 200, 7, 200);
		scroll.isPagingEnable = false;
		scroll.isScrollEnabled = false;
		CG_Deck cardDeck = deck.AddComponent<CG_Deck>();
		cardDeck.cardTemplate = a_cardTemplate;
		cardDeck.owner = a_owner;
		return cardDeck;
	}

	static T Scroll<T>(GameObject a_row, int a_cardSize, int a_cardSpace, float a_height) where T : ScrollWithDragAndDrop
	{
		T scroll = a_row.AddComponent<T>();
		scroll.size = new Vector2(1280, a_height);
		scroll.cardSize = a_cardSize;
		scroll.cardSpace = a_cardSpace;
		scroll.isPagingEnable = true;
		scroll.isScrollEnabled = true;
		return scroll;
	}

	static GameObject CardPrefab()
	{
		GameObject card = new GameObject("Card");
		CG_Card cardComponent = card.AddComponent<CG_Card>();
		card.AddComponent<Animator>();
		// The card's collider is card-sized but starts disabled.
		BoxCollider2D collider = card.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(Constants.CARD_SIZE, Constants.CARD_SIZE);
		collider.enabled = false;
		cardComponent.background = MakeSprite("Background", card, 0, 0, null);
		cardComponent.frame = MakeSprite("Frame", card, 0, 0, null);
		GameObject values = Make("Values", card, 0, 0);
		// The values' Update clip calls OnValuesHidden a quarter second in; the four value sprites
		// sit 75 units from the card's centre, one on each side.
		values.AddComponent<Animator>().AddEvent("Update", "OnValuesHidden", 0.25f);
		CG_CardValues cardValues = values.AddComponent<CG_CardValues>();
		cardValues.card = cardComponent;
		cardValues.topValueSprite = MakeSprite("Top", values, 0, 75, null).GetComponent<SpriteRenderer>();
		cardValues.rightValueSprite = MakeSprite("Right", values, 75, 0, null).GetComponent<SpriteRenderer>();
		cardValues.bottomValueSprite = MakeSprite("Bottom", values, 0, -75, null).GetComponent<SpriteRenderer>();
		cardValues.leftValueSprite = MakeSprite("Left", values, -75, 0, null).GetComponent<SpriteRenderer>();
		cardComponent.cardValues = cardValues;
		cardComponent.specialFeatureIndicator = MakeSprite("SpecialFeature", card, 70, 70, "Sprites/special_rule");
		CG_CardFeedbacks feedbacks = Make("Feedbacks", card, 0, 0).AddComponent<CG_CardFeedbacks>();
		cardComponent.cardFeedbacks = feedbacks;
		feedbacks.comboBreakerFeedback = Feedback("ComboBreaker", feedbacks.gameObject).AddComponent<CG_ComboBreakerFeedback>();
		// The combo breaker's four walls sit 95 units out on each side, beyond the value sprites
		// at 75.
		feedbacks.comboBreakerFeedback.walls = new[] {
			MakeSprite("WallTop", feedbacks.comboBreakerFeedback.gameObject, 0, 95, "Sprites/combo_wall"),
			MakeSprite("WallRight", feedbacks.comboBreakerFeedback.gameObject, 95, 0, "Sprites/combo_wall"),
			MakeSprite("WallBottom", feedbacks.comboBreakerFeedback.gameObject, 0, -95, "Sprites/combo_wall"),
			MakeSprite("WallLeft", feedbacks.comboBreakerFeedback.gameObject, -95, 0, "Sprites/combo_wall") };
		feedbacks.modificatorFeedback = Feedback("Modificator", feedbacks.gameObject).AddComponent<CG_ModificatorFeedback>();
		feedbacks.modificatorFeedback.number = MakeSprite("Number", feedbacks.modificatorFeedback.gameObject, 0, 0, null).GetComponent<SpriteRenderer>();
		feedbacks.powerfullFeedback = Feedback("Powerfull", feedbacks.gameObject);
		feedbacks.simpleFeedback = Feedback("Simple", feedbacks.gameObject);
		feedbacks.confusionFeedback = Feedback("Confusion", feedbacks.gameObject);
		feedbacks.crazyFeedback = Feedback("Crazy", feedbacks.gameObject);
		cardComponent.capacitySound = Clip("capacity");
		cardComponent.flipSound = Clip("flip");
		return Engine.MakePrefab(card);
	}

	static GameObject Feedback(string a_name, GameObject a_parent)
	{
		GameObject feedback = Make(a_name, a_parent, 0, 0);
		feedback.AddComponent<Animator>();
		feedback.SetActive(false);
		return feedback;
	}

	static DM_CardThumb Thumb(GameObject a_thumb)
	{
		DM_CardThumb thumb = a_thumb.AddComponent<DM_CardThumb>();
		// The frame, special rule and lock are children of the thumb; the last two start hidden.
		thumb.cadre = MakeSprite("Cadre", a_thumb, 0, 0, null);
		thumb.specialRule = MakeSprite("SpecialRule", a_thumb, 35, 35, "Sprites/special_rule");
		thumb.lockImage = MakeSprite("Lock", a_thumb, 0, 0, "Sprites/lock");
		thumb.specialRule.SetActive(false);
		thumb.lockImage.SetActive(false);
		return thumb;
	}

	static GameObject PreviewPrefab()
	{
		GameObject preview = new GameObject("Preview");
		DM_Card card = preview.AddComponent<DM_Card>();
		card.background = MakeSprite("Image Card", preview, 0, 20, null);
		card.topValue = MakeSprite("Top", preview, 0, 95, null);
		card.rightValue = MakeSprite("Right", preview, 75, 20, null);
		card.bottomValue = MakeSprite("Bottom", preview, 0, -55, null);
		card.leftValue = MakeSprite("Left", preview, -75, 20, null);
		card.specialRule = MakeSprite("SpecialRule", preview, 80, 100, "Sprites/special_rule");
		card.secretFileButton = MakeSprite("Image Secret Files", preview, 0, -110, "Sprites/secret_file");
		card.cardName = Make("Name", preview, 0, 135);
		card.cardName.AddComponent<TextMesh>();
		card.secretLabel1 = Make("SecretLabel1", preview, -20, -110).AddComponent<TextMesh>();
		card.secretLabel2 = Make("SecretLabel2", preview, 20, -110).AddComponent<TextMesh>();
		card.lockImage = MakeSprite("Lock", preview, 0, 20, "Sprites/lock");
		// The special rule, the secret file button, both secret labels and the lock start hidden;
		// the name, background and four values stay shown.
		foreach (GameObject hidden in new[] { card.specialRule, card.secretFileButton, card.secretLabel1.gameObject, card.secretLabel2.gameObject, card.lockImage })
		{
			hidden.SetActive(false);
		}
		return Engine.MakePrefab(preview);
	}

	static CardDetails DetailsPanel(GameObject a_canvas)
	{
		CardDetails details = Details("CardDetails", a_canvas);
		// The Ok button sits 220 units below the panel's centre and only hides the panel.
		MakeButton("CloseDetails", details.gameObject, 0, -220, "Ok", () => details.gameObject.SetActive(false));
		details.gameObject.SetActive(false);
		return details;
	}

	static CardDetails Details(string a_name, GameObject a_canvas)
	{
		// The panel stands at 640, 380 under the canvas, with the four values 80 units to each
		// side of the card image and 80 above and below it.
		CardDetails details = Make(a_name, a_canvas, 640, 380).AddComponent<CardDetails>();
		GameObject panel = details.gameObject;
		details.cardImage = MakeImage("Image", panel, 0, 40, null);
		details.topValue = MakeImage("Top", panel, 0, 120, null);
		details.rightValue = MakeImage("Right", panel, 80, 40, null);
		details.bottomValue = MakeImage("Bottom", panel, 0, -40, null);
		details.leftValue = MakeImage("Left", panel, -80, 40, null);
		details.star = MakeImage("Star", panel, 90, 130, "Sprites/star");
		details.cardName = MakeText("Name", panel, 0, -100, null);
		details.specialRulePanel = Make("SpecialRule", panel, 0, -150);
		details.specialRule = details.specialRulePanel.AddComponent<Text>();
		return details;
	}

	static GameObject Canvas()
	{
		GameObject canvas = Make("Canvas", null, 0, 0);
		canvas.AddComponent<Canvas>();
		return canvas;
	}

	static GameObject Make(string a_name, GameObject a_parent, float a_x, float a_y)
	{
		GameObject go = new GameObject(a_name);
		if (a_parent != null)
			go.transform.SetParent(a_parent.transform, false);
		go.transform.localPosition = new Vector3(a_x, a_y);
		return go;
	}

	static GameObject MakeSprite(string a_name, GameObject a_parent, float a_x, float a_y, string a_sprite)
	{
		GameObject go = Make(a_name, a_parent, a_x, a_y);
		// A null path leaves the renderer without a sprite instead of loading one.
		go.AddComponent<SpriteRenderer>().sprite = a_sprite == null ? null : Resources.Load<Sprite>(a_sprite);
		return go;
	}

	static Image MakeImage(string a_name, GameObject a_parent, float a_x, float a_y, string a_sprite)
	{
		Image image = Make(a_name, a_parent, a_x, a_y).AddComponent<Image>();
		image.sprite = a_sprite == null ? null : Resources.Load<Sprite>(a_sprite);
		return image;
	}

	static Text MakeText(string a_name, GameObject a_parent, float a_x, float a_y, string a_text)
	{
		Text text = Make(a_name, a_parent, a_x, a_y).AddComponent<Text>();
		text.text = a_text;
		return text;
	}

	/// <summary>
	/// A text that shows the English or local text of its EI18n key.
	/// </summary>
	static Text MakeLabel(string a_name, GameObject a_parent, float a_x, float a_y, string a_key)
	{
		Text text = MakeText(a_name, a_parent, a_x, a_y, null);
		I18nTextSetter setter = text.gameObject.AddComponent<I18nTextSetter>();
		setter.m_I18nKey = a_key;
		// The key takes no parameters; the array is empty rather than null.
		setter.m_Parameters = new I18nGettable[0];
		return text;
	}

	/// <summary>
	/// A button, labelled through its key when it has one, that beeps, then calls a_onClick.
	/// </summary>
	static Text MakeButton(string a_name, GameObject a_parent, float a_x, float a_y, string a_key, Action a_onClick)
	{
		Text label = a_key == null ? MakeText(a_name, a_parent, a_x, a_y, null) : MakeLabel(a_name, a_parent, a_x, a_y, a_key);
		Button button = label.gameObject.AddComponent<Button>();
		// The beep listener is added first, so it plays before a_onClick; it reads
		// SoundManager.instance at click time.
		button.onClick.AddListener(() => SoundManager.instance.PlayCommonBeep());
		button.onClick.AddListener(a_onClick);
		return label;
	}

	static Toggle MakeToggle(GameObject a_object)
	{
		return a_object.AddComponent<Toggle>();
	}

	static AudioClip Clip(string a_name)
	{
		// Paths are under Sounds, so "beep" loads Sounds/beep.
		return Resources.Load<AudioClip>("Sounds/" + a_name);
	}

	/// <summary>
	/// A private serialized field, set as the inspector would.
	/// </summary>
	static void Set(object a_target, string a_field, object a_value)
	{
		// Only non-public instance fields are found; a public or misspelled name makes GetField
		// return null, and the call then throws.
		a_target.GetType().GetField(a_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(a_target, a_value);
	}
}
