/*
 * Plays the egg-calendar event, the event-mode ghost run with its result screen, and the animation
 * helpers through the scene, by sending messages to named objects and stepping the engine. Each
 * test seeds its event values through Event, which writes them, saves and restarts the game, so
 * the popups read them as a later session would. Popups open through UIRoot messages and are then
 * found by their clone names, so a popup must be open before messages to that name can reach it.
 * Frames steps the engine a frame at a time and records each sprite change, and the timing checks
 * read that list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using EV = GameData.EVENT_ID;

public class EventTests : GameTest
{
	/// <summary>
	/// G is the ghost's object name; the rest are the scene names of the two popups and the result
	/// screen, and messages go to these names.
	/// </summary>
	const string G = "Virginghost", EggPopup = "EventEggPopup(Clone)", ModePopup = "EventModePopup(Clone)", Result = "eventModeResultUI";
	static string Art(GameObject go) { return go.GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// The ghost's art is a tk2dSprite, not a UISprite, so it is read through GhostArt rather than
	/// Art.
	/// </summary>
	static GameObject Ghost { get { return Data.GameManager.virginghost; } }
	static string GhostArt { get { return Ghost.GetComponent<tk2dSprite>().spriteName; } }
	/// <summary>
	/// Looked up on every access, so it follows whatever result screen is current.
	/// </summary>
	static EventModeResultManager R { get { return UI.eventModeResultUI.GetComponent<EventModeResultManager>(); } }
	/// <summary>
	/// The raw saved event text; tests match substrings in it, so they depend on the order of keys
	/// in that text.
	/// </summary>
	static string SavedEvent { get { return Save.getData(SaveData.SAVE_DATA.EVENT); } }
	static void Send(string to, string method, string arg = null) { Scene.Send(to, method, arg); }
	/// <summary>
	/// EggBrokenPopup exists only after onSelectBrokenEggButton has opened it.
	/// </summary>
	static void Hit() { Send("EggBrokenPopup", "onSelectHit"); }
	// The main screen's event and event-mode buttons.
	static EventEggPopupManager OpenEgg() { Send("UIRoot", "showEventEggPopup"); return GameObject.Find(EggPopup).GetComponent<EventEggPopupManager>(); }
	/// <summary>
	/// GameObject.Find sees only active objects, so if the popup did not open this returns null and
	/// the GetComponent call fails.
	/// </summary>
	static EventModePopupManager OpenEventMode() { Send("UIRoot", "showEventModePopup"); return GameObject.Find(ModePopup).GetComponent<EventModePopupManager>(); }

	// Saved event data (egg day, day done, hits, hammers, week; event-mode level and count), then a start.
	void Event(int date = 0, int done = 0, int broken = 0, int hammers = 0, int week = 1, int level = 0, int count = 0)
	{
		// Every field is written, so an omitted argument resets that field to its default (week 1,
		// everything else 0) and does not keep a value from an earlier call.
		foreach (var (id, value) in new[] { (EV.EGG_EVENT_DATE, date), (EV.EGG_EVENT_COMPLETE_DATE, done), (EV.EGG_BROKEN_COUNT, broken),
			(EV.GOLD_HAMMER, hammers), (EV.MELON_EVENT_WEEK, week), (EV.EVENT_MODE_LEVEL, level), (EV.EVENT_MODE_COMPLETE_COUNT, count) })
		{
			User.setEventData(id, value);
		}
		// Saved before Start, because Start resets the engine and rebuilds the scene, which then
		// reads the event data from the save.
		Save.updateSaveData();
		Start();
	}

	/// <summary>
	/// Seeds only the egg fields; the event-mode level and count go back to 0.
	/// </summary>
	EventEggPopupManager Egg(int date, int done, int broken, int hammers, int week = 1)
	{
		Event(date, done, broken, hammers, week);
		return OpenEgg();
	}

	void StartEventRun()
	{
		OpenEventMode();
		Send(ModePopup, "onSelectStart");
	}

	// The sprites shown over the time given, each change once.
	static List<string> Frames(UISprite sprite, float seconds)
	{
		// The first entry is the name before any frame, so a sprite that never changes gives a
		// one-item list.
		var seen = new List<string> { sprite.spriteName };
		// One Engine.Frame per 0.02 s asked for; 0.85 s gives i < 42.5, so 43 frames.
		for (int i = 0; i < seconds / 0.02f; i++)
		{
			Engine.Frame();
			// Only changes are kept, so a name that comes back after a different one is added
			// again, and that is how loops show up.
			if (seen[seen.Count - 1] != sprite.spriteName) seen.Add(sprite.spriteName);
		}
		return seen;
	}

	[Fact]
	public void EggCalendarOpensFromSavedData()
	{
		// Day 4 with 3 days done, 25 hits and 5 hammers.
		var egg = Egg(4, 3, 25, 5);
		Assert.Equal("ui_event_text_weekly2", Art(egg.weekText));
		// Days 0 to 2 are checked and only day 3 (today) is lit; melon art is level 1 for days 0
		// to 2, level 2 for days 3 to 5 and level 3 for the last day.
		for (int i = 0; i < 7; i++)
		{
			Assert.Equal(i < 3, egg.dailyEggList[i].check.activeSelf);
			Assert.Equal(i == 3, egg.dailyEggList[i].on.activeSelf);
			Assert.Equal("ui_event_image_egg_level_" + (i == 6 ? 3 : i >= 3 ? 2 : 1), Art(egg.dailyEggList[i].melon));
		}
		Assert.False(egg.completeCell.activeSelf);
		Assert.Equal("5", egg.hammerLabel.text);
		Assert.Equal("ui_event_image_egg_level_2_3", Art(egg.egg));
		// Today is not done and hammers remain, so the crack button opens the hit popup.
		Send(EggPopup, "onSelectBrokenEggButton");
		Assert.True(egg.EggBrokenPopup.activeSelf);
	}

	[Fact]
	public void EggArtFollowsTheDamageAndTheDay()
	{
		Egg(1, 0, 12, 0);
		// With the day fixed, fewer hits give a less cracked variant, and day 7 uses level 3; the
		// popup is closed and reopened so it redraws from the changed values.
		foreach (var (date, broken, art) in new[] { (1, 12, "level_1_3"), (1, 6, "level_1_2"), (1, 2, "level_1"), (7, 40, "level_3_3") })
		{
			User.setEventData(EV.EGG_EVENT_DATE, date);
			User.setEventData(EV.EGG_BROKEN_COUNT, broken);
			Send(EggPopup, "onSelectClose");
			Assert.Equal("ui_event_image_egg_" + art, Art(OpenEgg().egg));
		}
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(1, 4)]
	public void CrackButtonIsOffWhenTodayIsDoneOrTheEventIsOver(int done, int week)
	{
		// Case one has today's day (2) already done; case two is week 4, where the event is over.
		var egg = Egg(2, done, 0, 3, week);
		Assert.True(egg.completeCell.activeSelf);
		Assert.Equal("ui_event_button_egg_off", Art(egg.brokenButton));
		Assert.False(egg.dailyEggList[1].on.activeSelf);
		Send(EggPopup, "onSelectBrokenEggButton");
		Assert.False(egg.EggBrokenPopup.activeSelf);
	}

	[Fact]
	public void HitsSpendHammersAndAHandCloseOnlyRedrawsTheEgg()
	{
		// Nine hits and one hammer: the first hit spends it (9 to 10 of 15), and the second finds
		// no hammer, only prints that, and leaves the count at 10.
		var egg = Egg(1, 0, 9, 1);
		Send(EggPopup, "onSelectBrokenEggButton");
		Hit();
		Hit();
		// Line endings are normalised so the two printed lines match on any platform.
		Assert.Contains("Egg hit 10/15, hammers 0\nNo gold hammer", Output().Replace("\r", ""));
		Assert.Equal("0", egg.hammerLabel.text);
		Assert.Contains("\"EGG_BROKEN_COUNT\":10,\"GOLD_HAMMER\":0", SavedEvent);
		Assert.Equal("ui_event_image_egg_level_1_2", Art(egg.egg));
		// Closing by hand redraws the egg from the new count but leaves the day incomplete and
		// pays nothing.
		Send("EggBrokenPopup", "onSelectClose");
		Assert.False(egg.EggBrokenPopup.activeSelf);
		Assert.Equal("ui_event_image_egg_level_1_3", Art(egg.egg));
		Assert.Equal(0, User.getEventData(EV.EGG_EVENT_COMPLETE_DATE));
		Assert.DoesNotContain("Reward panel", Output());
	}

	[Fact]
	public void OpeningDayTwoSavesTheDayPaysGemsAndCloses()
	{
		// Day 2 at 14 hits with day 1 done, so a single hit completes the day.
		Egg(2, 1, 14, 2);
		Send(EggPopup, "onSelectBrokenEggButton");
		Hit();
		string output = Output();
		Assert.Contains("Reward panel: GEM 150", output);
		Assert.Contains("Analytics: event egg day 2", output);
		Assert.Equal("150", Save.getData(SaveData.SAVE_DATA.GEM));
		Assert.Contains("\"EGG_EVENT_COMPLETE_DATE\":2", SavedEvent);
		Assert.Null(GameObject.Find(EggPopup));
	}

	[Fact]
	public void DayFourOfWeekOnePaysTheCaterpillarOr2000GoldWhenOwned()
	{
		// The first run pays the pet. Egg then saves and restarts with the same event data, but
		// the pet is still owned, so the second run pays 2000 gold instead.
		Egg(4, 3, 29, 1);
		Send(EggPopup, "onSelectBrokenEggButton");
		Hit();
		Assert.Contains("Reward panel: PET PET_CATERPILLAR", Output());
		Assert.True(Data.getIsUnlockPet(GameData.PET_ID.PET_CATERPILLAR));
		Egg(4, 3, 29, 1);
		Send(EggPopup, "onSelectBrokenEggButton");
		Hit();
		Assert.Contains("Reward panel: GOLD 2000", Output());
		Assert.Equal(2000, User.coinCount);
	}

	[Fact]
	public void EventModePopupShowsWispsLevelAndRewardAndAnimates()
	{
		// With saved level 2 the stage label reads 3.
		Event(level: 2, count: 4);
		var popup = OpenEventMode();
		Assert.Equal("11", popup.wispLabel.text);
		Assert.Equal("3", popup.stageLabel.text);
		Assert.Equal("ui_icon_gem_small", popup.rewardSprite.spriteName);
		Assert.Equal("5", popup.rewardLabel.text);
		string w = "ui_eventmode_wisp_ani";
		// Only the first six changes are compared, so the cycle of four frames is checked along
		// with its wrap back to frame 1.
		Assert.Equal(new[] { w + 1, w + 2, w + 3, w + 4, w + 1, w + 2 }, Frames(popup.wispIconAnimation.GetComponent<UISprite>(), 0.85f).GetRange(0, 6));
	}

	[Fact]
	public void StartKeepsModeAndMapAndRunsTheGhostOnTheCemetery()
	{
		// Hard mode, the China map and a caught ghost are set first, so the run can be seen saving
		// them as the previous choice and clearing the catch.
		Data.SelectMode = GameData.MODE_ID.HARD;
		Data.SelectMap = GameData.MAP_ID.MAP_CHINA;
		Data.virginghostInfo.isCatch = true;
		StartEventRun();
		Assert.Equal((GameData.MODE_ID.HARD, GameData.MAP_ID.MAP_CHINA), (Data.SelectPreviousMode, Data.SelectPreviousMap));
		Assert.Equal((GameData.MODE_ID.EVENT_MODE, GameData.MAP_ID.MAP_CEMETERY), (Data.SelectMode, Data.SelectMap));
		Assert.True(Ghost.activeSelf && !Data.virginghostInfo.isCatch);
		Assert.StartsWith("virginghost_idle", GhostArt);
		Assert.Contains("Run started: EVENT_MODE", Output());
	}

	[Fact]
	public void TheLastCatchEndsRetryAndCompleteUnlocksTheGhost()
	{
		// Level 14 with 14 completed makes this catch the last one, which pays 50 gems.
		Event(level: 14, count: 14);
		StartEventRun();
		Send(G, "virginghostCatch");
		// Runs past the 2 s catch sequence so the result screen is up.
		Engine.Run(2.1f);
		Assert.Equal(50, User.gemCount);
		Assert.Equal("ui_eventmode_button_complete", Art(R.retryButton));
		// Drains the output so the later check sees only what the disabled start prints.
		Output();
		Send(Result, "onSelectRetry");
		Send(Result, "onSelectHome");
		var popup = OpenEventMode();
		Assert.Equal("0", popup.wispLabel.text);
		// After the last level the start button is hidden and a start message starts nothing; only
		// complete is offered.
		Assert.False(popup.startButton.activeSelf);
		Send(ModePopup, "onSelectStart");
		Assert.DoesNotContain("Run started", Output());
		Send(ModePopup, "onSelectComplete");
		Assert.Contains("\"CHAR_VIRGINGHOST\":true", Save.getData(SaveData.SAVE_DATA.USER_CHARACTER));
		Assert.True(Data.CharacterPath[GameData.CHAR_ID.CHAR_VIRGINGHOST].isActive);
		Assert.False(UI.eventModeButton.activeSelf);
		Assert.Null(GameObject.Find(ModePopup));
	}

	[Fact]
	public void GhostStepsAlternateTurnsFlipAndFailedInputIsIgnored()
	{
		StartEventRun();
		// Steps alternate the facing art, and a turn flips the ghost by setting scale x to -1.
		Send(G, "virginghostUp", "false");
		Assert.StartsWith("virginghost_right", GhostArt);
		Send(G, "virginghostTurn", "true");
		Assert.StartsWith("virginghost_left", GhostArt);
		Assert.Equal(-1f, Ghost.transform.localScale.x);
		Send(G, "virginghostUp", "false");
		Assert.StartsWith("virginghost_right", GhostArt);
		// Once the run has failed, turns and steps no longer change the art or the flip.
		Data.Failed = true;
		Send(G, "virginghostTurn", "true");
		Send(G, "virginghostUp", "false");
		Assert.StartsWith("virginghost_right", GhostArt);
		Assert.Equal(-1f, Ghost.transform.localScale.x);
	}

	[Fact]
	public void CatchPlaysTheDropFallsFromItsEventThenShowsTheResult()
	{
		StartEventRun();
		Send(G, "virginghostCatch");
		// A catch marks the run failed and draws the ghost above the scene at sorting order 7.
		Assert.True(Data.virginghostInfo.isCatch && Data.Failed);
		Assert.Equal(7, Ghost.GetComponent<tk2dSprite>().SortingOrder);
		Assert.StartsWith("virginghost_eventmode_drop", GhostArt);
		// At 0.15 s the ghost has not begun to fall.
		Engine.Run(0.15f);
		Assert.Equal(0f, Ghost.transform.position.y);
		// Split so the result screen is checked just past the 2 s mark.
		Engine.Run(1.75f);
		Engine.Run(0.2f);
		Assert.True(UI.eventModeResultUI.activeSelf);
		// 1.8 s of the 2 s at 30 a second: the fall starts at the drop event (frame 2 at 10 fps).
		Assert.InRange(Ghost.transform.position.y, -55f, -53f);
		Assert.Contains("Event mode result", Output());
	}

	[Fact]
	public void CatchPaysTheLevelMovesOnSavesAndShowsTheWispEffect()
	{
		// Level 2 with 4 completed: the catch pays 5 gems, moves to level 3 and counts 5.
		Event(level: 2, count: 4);
		StartEventRun();
		Send(G, "virginghostCatch");
		Engine.Run(2.1f);
		Assert.Equal("5", Save.getData(SaveData.SAVE_DATA.GEM));
		Assert.Contains("\"EVENT_MODE_LEVEL\":3,\"EVENT_MODE_UPDATE_DATE\":0,\"EVENT_MODE_COMPLETE_COUNT\":5", SavedEvent);
		Assert.Equal(("3", "5"), (R.stageLabel.text, R.rewardLabel.text));
		// The result shows the medium gem icon, where the popup showed the small one.
		Assert.Equal("ui_icon_gem_medium", R.rewardIconSprite.spriteName);
		Assert.Equal("ui_eventmode_button_nextlevel", Art(R.retryButton));
		Assert.Equal("11", R.wispLabel.text);
		Assert.False(R.wispGetEffect.activeSelf);
		// Half a second in, the wisp effect shows and the count drops from 11 to 10; half a second
		// later the effect is gone.
		Engine.Run(0.5f);
		Assert.True(R.wispGetEffect.activeSelf);
		Assert.Equal("10", R.wispLabel.text);
		Engine.Run(0.5f);
		Assert.False(R.wispGetEffect.activeSelf);
		// On a win, retry is the next-level button and starts the next run.
		Send(Result, "onSelectRetry");
		Assert.Contains("Run started: EVENT_MODE", Output());
	}

	[Fact]
	public void FailureShowsRetryWhichStartsANewRunAndHomeRestoresModeAndMap()
	{
		Data.SelectMap = GameData.MAP_ID.MAP_CHINA;
		StartEventRun();
		// In event mode the revive message shows the failed result screen instead.
		Send("GameData", "showRevivePopup");
		Assert.True(UI.eventModeResultUI.activeSelf);
		Assert.Equal("ui_eventmode_failed", Art(R.resultTitle));
		Assert.Equal("ui_eventmode_button_retry", Art(R.retryButton));
		Assert.False(R.rewardPanel.activeSelf);
		Assert.Equal(0, User.coinCount + User.gemCount + User.crystalCount + User.getEventData(EV.EVENT_MODE_COMPLETE_COUNT));
		Output();
		Send(Result, "onSelectRetry");
		Assert.Contains("Run started: EVENT_MODE", Output());
		Assert.False(UI.eventModeResultUI.activeSelf);
		Send("GameData", "showRevivePopup");
		// Home restores the normal mode (none was set before) and the China map, and hides the
		// ghost.
		Send(Result, "onSelectHome");
		Assert.Equal((GameData.MODE_ID.NORMAL, GameData.MAP_ID.MAP_CHINA), (Data.SelectMode, Data.SelectMap));
		Assert.False(Ghost.activeSelf);
		Assert.True(UI.MainUI.activeSelf);
	}

	// Frames a1, a3, a2, a1 at 0.1 s: shown a1, a2, a3, a1.
	static AnimationManager Animation(out UISprite sprite)
	{
		var go = new GameObject("anim");
		sprite = go.AddComponent<UISprite>();
		var anim = go.AddComponent<AnimationManager>();
		// Prefix "a", three frames, 0.1 s each.
		anim.setAnimation(AnimationManager.SPRITE_TYPE.NGUI, "a", 3, 0.1f);
		return anim;
	}

	[Fact]
	public void AnimationPlaysOnceCallsBackOnceChangesSpeedAndStops()
	{
		var anim = Animation(out UISprite sprite);
		int calls = 0;
		// The first frame shows at once; one second covers the whole play and a single callback.
		anim.playAnimation("a", true, () => calls++);
		Assert.Equal("a1", sprite.spriteName);
		Assert.Equal(new List<string> { "a1", "a2", "a3", "a1" }, Frames(sprite, 1f));
		Assert.Equal(1, calls);
		// Twice as slow, a3 shows from 0.4 s to 0.2 s before the end; stopped there it stays, no callback.
		anim.updateAnimationSpeed("a", 0.2f);
		anim.playAnimation("a", true, () => calls++);
		Engine.Run(0.5f);
		Assert.Equal("a3", sprite.spriteName);
		anim.stopAnimation();
		// A second of running after the stop changes nothing.
		Engine.Run(1f);
		Assert.Equal(1, calls);
		Assert.Equal("a3", sprite.spriteName);
		// A callback that starts the next play keeps that play's own callback.
		anim.playAnimation("a", true, () => anim.playAnimation("a", true, () => calls += 10));
		Engine.Run(2f);
		// 1 from the first play plus 10 from the chained play.
		Assert.Equal(11, calls);
	}

	[Fact]
	public void AnimationLoopsSetsAFrameAndADelayedStartHidesUntilItPlays()
	{
		var anim = Animation(out UISprite sprite);
		anim.playAnimationLoop("a");
		// The first entry is null because the new sprite has no name until the first frame; 0.9 s
		// gives seven changes at 0.1 s each.
		Assert.Equal(new List<string> { null, "a1", "a2", "a3", "a1", "a2", "a3", "a1" }, Frames(sprite, 0.9f).GetRange(0, 8));
		anim.stopAnimation();
		// With the frame order above, index 1 is a3.
		anim.setFrame("a", 1);
		anim.playAnimationStartDelay("a", 0.3f);
		// Just before the 0.3 s delay the sprite is hidden and still holds the frame set above;
		// just after, it is shown and plays from a1.
		Engine.Run(0.28f);
		Assert.False(sprite.enabled);
		Assert.Equal("a3", sprite.spriteName);
		Engine.Run(0.04f);
		Assert.True(sprite.enabled);
		Assert.Equal(new List<string> { "a1", "a2", "a3", "a1" }, Frames(sprite, 0.5f));
	}

	[Fact]
	public void EventButtonReplaysEvery3Point5Seconds()
	{
		var sprite = UI.eventButton.GetComponent<UISprite>();
		string b = "ui_event_button_";
		// One pass of four frames fits in 3.3 s; the next 0.9 s, ending past 3.5 s, starts from
		// frame 1 held and shows a fresh pass.
		Assert.Equal(new List<string> { b + 1, b + 2, b + 3, b + 4, b + 1 }, Frames(sprite, 3.3f));
		Assert.Equal(new List<string> { b + 1, b + 2, b + 3, b + 4, b + 1 }, Frames(sprite, 0.9f));
	}

	[Fact]
	public void BonusBgHidesItselfTwoSecondsAfterShowOrEnable()
	{
		// The new object is active; 1.5 s later the show restarts the 2 s count, so it is still
		// active at 3.4 s and hidden by 3.6 s.
		var bg = new GameObject("bonus").AddComponent<BonusBgManager>();
		Engine.Run(1.5f);
		bg.showBonusBg();
		Engine.Run(1.9f);
		Assert.True(bg.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(bg.gameObject.activeSelf);
		// Enabling it again restarts the same 2 s count.
		bg.gameObject.SetActive(true);
		Engine.Run(1.9f);
		Assert.True(bg.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(bg.gameObject.activeSelf);
	}
}
