/*
 * Builds the level-0 tutorial under the HUD's parent, so it sits on the GUI layer and stays
 * inactive with the rest of the level until Wake. Steps are linked through nextSteps into one
 * chain that branches at its end. Poster gives each hint step its poster, close button and skip
 * button, and collects the skip buttons so the tutorial can be handed all of them once every step
 * exists. The arguments are objects Level has already built: the HUD, the pause anchor, the empty
 * slot, the tower, the intro camera and the barrack menu.
 */
using System.Collections.Generic;
using UnityEngine;

// The Tutorial scene's own content (level id 0): GUITutorial with its steps (each a start action, a condition, an
// action and the next steps), the hints manager with its hint button, the posters, the signs and the blocked slot.
// A poster opens from its hint button; its Close finishes the step that showed the hint.
public static partial class Scenes
{
	static void Tutorial(GameObject hud, GameObject pauseAnchor, GameObject slot, GameObject tower, MovementCamera intro, UIBarrackMenu barrackMenu)
	{
		// Half a second of mono audio (22050 samples at 44100 Hz), shared by the hints manager and
		// the spell step's warning.
		AudioClip warn = AudioClip.Create("HintWarn", 22050, 1, 44100, false, false);
		GameObject sign = Host.CreatePrefab("Sign");
		sign.AddComponent<UISprite>().spriteName = "arrow";

		GameObject root = Obj("Tutorial", hud.transform.parent.gameObject, 0, 0, false, "GUITutorial");
		GUITutorial tutorial = root.AddComponent<GUITutorial>();
		tutorial.inGameGUIParent = hud;
		tutorial.pauseButtonObject = pauseAnchor;
		// Level 0 starts with no troop types; the troop step makes Warrior available, and
		// finishing the tutorial makes Warrior and Archer available.
		tutorial.finishAction = Combined(root, Available(root, TypeTroop.Warrior), Available(root, TypeTroop.Archer));
		// Added before any Poster call, because each skip button reuses this component through
		// GetComponent.
		root.AddComponent<ActionDestroyTutorial>().guiTutorial = root;

		GameObject button = Host.CreatePrefab("HintButton");
		// The prefab gets the GUI layer explicitly, since Obj only copies a layer from a parent.
		button.layer = GuiLayer;
		UIOneClickButton open = Button(button, null, 0, 0);
		GUIHintButton kind = button.AddComponent<GUIHintButton>();
		kind.sprite = open.imageSprite;
		kind.label = Label(button, "HintLabel", 0, -30);
		ActionShowPoster show = button.AddComponent<ActionShowPoster>();
		show.posterSound = AudioClip.Create("PosterSound", 22050, 1, 44100, false, false);
		open.actionOk = show;
		GUIManagerHints hints = Obj("Hints", root, 430, 250, false, "GUIManagerHints").AddComponent<GUIManagerHints>();
		hints.hintButtonPrefab = button;
		hints.warnSound = warn;
		List<GameObject> skips = new List<GameObject>();

		// The first step runs from the start, the build step from the intro's end; the others follow in order.
		GUIStepTutorial welcome = Step(tutorial, "StepWelcome");
		welcome.condition = welcome.gameObject.AddComponent<ConditionConfirmEvent>();
		// The welcome poster is the start action, so it shows as soon as the step starts; the
		// later posters are set as their step's action instead.
		welcome.startAction = Poster(welcome, "PosterWelcome", "Tear down the wizard's tower!", HintType.Advice, skips);
		tutorial.firstStep = welcome;

		GUIStepTutorial build = Step(tutorial, "StepBuild");
		GUIAttachSignToEmptyBarrackSlot slotSign = build.gameObject.AddComponent<GUIAttachSignToEmptyBarrackSlot>();
		slotSign.prefabSign = sign;
		slotSign.emptyBarrackSlot = slot;
		build.startAction = slotSign;
		GUIAttachSignToConstructMenu menuSign = Obj("ConstructMenuSign", root, 0, -250).AddComponent<GUIAttachSignToConstructMenu>();
		menuSign.prefabSign = sign;
		menuSign.relativePosition = new Vector3(0, 80, 0);
		menuSign.stepTutorial = build;
		// Once the barrack is built, the step pays 100 gold, which is the BarrackGround's price in
		// MakeBarrack.
		build.condition = build.gameObject.AddComponent<ConditionBarrackIsConstruck>();
		ActionAddMoney money = build.gameObject.AddComponent<ActionAddMoney>();
		money.amount = 100;
		build.finishAction = money;
		intro.guiTutorial = root;
		intro.stepTutorial = build.gameObject;

		GUIStepTutorial troop = Step(tutorial, "StepTroop");
		troop.startAction = Combined(troop.gameObject, Available(troop.gameObject, TypeTroop.Warrior), troop.gameObject.AddComponent<ActionTutorialShowBarrackMenu>());
		ConditionAddTroop canAdd = troop.gameObject.AddComponent<ConditionAddTroop>();
		canAdd.typeTroop = TypeTroop.Warrior;
		troop.condition = canAdd;
		troop.action = Poster(troop, "PosterTroop", "Buy a warrior in your barrack.", HintType.Troop, skips);

		GUIStepTutorial spell = Step(tutorial, "StepSpell");
		ActionAddEnergy energy = spell.gameObject.AddComponent<ActionAddEnergy>();
		energy.amount = 60;
		spell.startAction = energy;
		ConditionThrowSpell canThrow = spell.gameObject.AddComponent<ConditionThrowSpell>();
		// 60 energy against a spell cost of 50, so the spell is affordable as soon as the step
		// starts.
		canThrow.costSpell = Cost(spell.gameObject, 50, 0);
		canThrow.sprite = Obj("SpellIcon", root, -300, -300).AddComponent<UISprite>();
		canThrow.warningSound = warn;
		spell.condition = canThrow;
		spell.action = Poster(spell, "PosterSpell", "Your mana is full: a fireball is ready.", HintType.Advice, skips);

		GUIStepTutorial gold = Step(tutorial, "StepGold");
		// The cast below is valid only because this line stores a ConditionAmountMoney.
		gold.condition = gold.gameObject.AddComponent<ConditionAmountMoney>();
		((ConditionAmountMoney)gold.condition).amountMoney = 50;
		// The slots stay blocked until the gold step, the one step listed to lift the block.
		root.AddComponent<GUIBlockSlots>().stepsDeactivateBlock = new GUIStepTutorial[] { gold };

		GUIStepTutorial zone = Step(tutorial, "StepZone");
		zone.condition = zone.gameObject.AddComponent<ConditionConfirmEvent>();
		// A trigger box beside the slot: centred at (1, 0, 2) in World and 4 × 2 × 3 in size, so
		// it spans x −1 to 3 and z 0.5 to 3.5.
		GameObject area = Obj("TutorialZone", slot.transform.parent.gameObject, 1, 2, true);
		BoxCollider box = area.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4, 2, 3);
		// Wired to the zone step's ConditionConfirmEvent and limited to Warriors; the cast holds
		// because that condition was created as a ConditionConfirmEvent just above.
		GUITriggerNottificationEnterTypeTroop entered = area.AddComponent<GUITriggerNottificationEnterTypeTroop>();
		entered.condition = (ConditionConfirmEvent)zone.condition;
		entered.typeTroop = TypeTroop.Warrior;
		zone.action = Poster(zone, "PosterTower", "This tower is the wizard's. Attack it!", HintType.Enemy, skips);

		GUIStepTutorial hit = Step(tutorial, "StepTower");
		hit.condition = hit.gameObject.AddComponent<ConditionConfirmEvent>();
		GUINottificationHealth watch = hit.gameObject.AddComponent<GUINottificationHealth>();
		watch.condition = (ConditionConfirmEvent)hit.condition;
		watch.damageable = tower.GetComponent<Damageable>();
		// 750 is half of the tutorial tower's 1500 health (towersHealth[0]).
		watch.health = 750;
		hit.finishAction = hit.gameObject.AddComponent<ActionDeactivateTutorial>();

		GUIStepTutorial death = Step(tutorial, "StepDeath");
		death.condition = death.gameObject.AddComponent<ConditionTroopDeath>();
		death.action = Poster(death, "PosterDeath", "A warrior fell: its barrack trains another.", HintType.Troop, skips);

		// The chain runs build, troop, spell, gold and zone, then branches into both the tower
		// step and the death step. Welcome, tower and death keep Step's empty array.
		build.nextSteps = new GameObject[] { troop.gameObject };
		troop.nextSteps = new GameObject[] { spell.gameObject };
		spell.nextSteps = new GameObject[] { gold.gameObject };
		gold.nextSteps = new GameObject[] { zone.gameObject };
		zone.nextSteps = new GameObject[] { hit.gameObject, death.gameObject };
		// Taken after all five Poster calls, so every skip button is in it.
		tutorial.skipTutorialButtons = skips.ToArray();

		// In the tutorial, the barrack menu's troop button is replaced by this copy, which also
		// places a sign 60 units above it.
		GameObject buy = TroopButton("TutorialTroopButton");
		GUIAttachSignToSlotButton buySign = buy.AddComponent<GUIAttachSignToSlotButton>();
		buySign.prefabSign = sign;
		buySign.relativePosition = new Vector3(0, 60, 0);
		barrackMenu.troopButtonPrefab = buy;
	}

	// A step of the tutorial, inactive until the tutorial starts it.
	static GUIStepTutorial Step(GUITutorial tutorial, string name)
	{
		GameObject go = Obj(name, tutorial.gameObject, 0, 0);
		go.SetActive(false);
		GUIStepTutorial step = go.AddComponent<GUIStepTutorial>();
		step.tutorial = tutorial;
		// An empty array rather than null, so the steps that end the chain still have a list of
		// next steps.
		step.nextSteps = new GameObject[0];
		return step;
	}

	static ActionMakeTroopTypeAvailable Available(GameObject go, TypeTroop type)
	{
		ActionMakeTroopTypeAvailable action = go.AddComponent<ActionMakeTroopTypeAvailable>();
		action.troopType = type;
		return action;
	}

	// The step's hint of that kind and its poster: Close resumes, removes the hint and finishes the step;
	// Skip (shown when the tutorial was played before) ends the tutorial.
	static ActionActivateHint Poster(GUIStepTutorial step, string name, string text, HintType type, List<GameObject> skips)
	{
		// The poster hangs off the tutorial root, not the step, so deactivating the step leaves
		// the poster alone.
		GUITutorial tutorial = step.tutorial;
		GameObject poster = Obj(name, tutorial.gameObject, 0, 0);
		poster.SetActive(false);
		Label(poster, "PosterText", 0, 50).text = text;
		GUIHintButton icon = Obj("PosterKind", poster, 0, 150).AddComponent<GUIHintButton>();
		icon.sprite = icon.gameObject.AddComponent<UISprite>();
		icon.label = Label(icon.gameObject, "PosterKindLabel", 0, -30);
		UIOneClickButton close = Button(poster, "ClosePoster", 0, -150);
		ActionCloseTutorialHint closeHint = close.gameObject.AddComponent<ActionCloseTutorialHint>();
		closeHint.inGameGUIParent = tutorial.inGameGUIParent;
		closeHint.pauseButtonObject = tutorial.pauseButtonObject;
		ActionCloseTutorialPoster closePoster = close.gameObject.AddComponent<ActionCloseTutorialPoster>();
		closePoster.poster = poster;
		closePoster.step = step;
		// Close first runs the hint close, which holds the HUD and pause anchor, then the poster
		// close, which finishes the step.
		close.actionOk = Combined(close.gameObject, closeHint, closePoster);
		UIOneClickButton skip = Button(poster, "SkipTutorial", 0, -220);
		// Skip deactivates the tutorial before destroying it, through the root's shared
		// ActionDestroyTutorial.
		skip.actionOk = Combined(skip.gameObject, skip.gameObject.AddComponent<ActionDeactivateTutorial>(), tutorial.GetComponent<ActionDestroyTutorial>());
		skip.gameObject.SetActive(false);
		skips.Add(skip.gameObject);
		// The hint sits on the step and points at the poster; the caller stores it as the step's
		// start action or action.
		ActionActivateHint hint = step.gameObject.AddComponent<ActionActivateHint>();
		hint.hint = poster;
		hint.hintType = type;
		return hint;
	}
}
