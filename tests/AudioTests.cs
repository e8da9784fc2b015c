/*
 * Drives the game's audio layer in the test scene and checks three kinds of result: the ordered
 * Fabric actions it logs, which Sounds reduces to "Action event"; the volume and pause state of
 * Fabric components, found by event name; and which audio banks exist as simulated time passes.
 * Each test starts AudioManager and then sends it commands, module notifications, quest-stage
 * changes or battle results.
 */
using System;
using System.Linq;
using Fabric;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using Cmd = AudioCommandModel.eAudioCommandType;
using Param = AudioCommandModel.eAudioCommandParamType;

public class AudioTests : SceneTest
{
	// Audio as the game starts it, with the loading frame passed.
	static AudioManager Start()
	{
		AudioManager.Instance.Init();
		Engine.Step();
		return AudioManager.Instance;
	}

	static Fabric.Component Sound(string eventName)
	{
		// First throws InvalidOperationException unless an active object under FabricManager has a
		// listener for this event name; the Fabric component is taken from that listener's own
		// GameObject.
		EventListener listener = FabricManager.Instance.GetComponentsInChildren<EventListener>().First(l => l._eventName == eventName);
		return listener.GetComponent<Fabric.Component>();
	}

	static AudioCommandModel C(Cmd type, string name = "", float p1 = 0, float p2 = 0, float p3 = 0)
	{
		// The three floats fill param1 to param3 in order, and unused ones stay 0. Their meaning
		// depends on the command: for PauseMusic param2 is the fade-out time, so C(Cmd.PauseMusic,
		// "MUS/Home", 0, 1f) fades over one second.
		return new AudioCommandModel { _commandType = type, _param1ValueStr = name, _param1ValueFloat = p1, _param2ValueFloat = p2, _param3ValueFloat = p3 };
	}

	static void Exec(params AudioCommandModel[] commands)
	{
		// All commands go in as one list, so they run in the given order with no Engine step
		// between them.
		AudioManager.Commands.ExecuteAudioCommands(commands.ToList());
	}

	// Fabric's lines as "Action event".
	static string[] Sounds(string log)
	{
		// For "Fabric: PlaySound MUS/Home volume 1" this keeps the text from index 8 up to "
		// volume", giving "PlaySound MUS/Home". Every Fabric line must contain " volume", or
		// Substring gets a negative length and throws.
		return log.Split('\n').Where(l => l.StartsWith("Fabric: ")).Select(l => l.Substring(8, l.IndexOf(" volume") - 8)).ToArray();
	}

	[Fact]
	public void StartLoadsTheAudioObjectAndEachBankOnceAndPlaysLoadingMusic()
	{
		Assert.Equal(new[] { "PlaySound MUS/Loading" }, Sounds(Capture(() => Start())));
		FabricManager fabric = FabricManager.Instance;
		Assert.True(Sound("MUS/Loading").IsPlaying);
		foreach (string bank in new[] { "UI_UI_Card", "MUS_MUS_Home", "AMB_AMB_Home", "MUS_MUS_Quest", "SFX_QuestSfx", "MUS_MUS_Battle", "SFX_BattleSfx" })
		{
			Assert.NotNull(fabric.GetComponentByName("Audio_" + bank));
		}
		Assert.NotNull(GameObject.Find("Audio/Audio_AMB/AMB_Home"));

		string log = Capture(() =>
		{
			// A second Init must only warn. The FabricManager stays the same, each bank exists
			// once, and the event info table still holds 20 events with one entry each.
			AudioManager.Instance.Init();
			Engine.Run(0.1f);
		});
		Assert.Contains("Warning: Audio game object already loaded!", log);
		Assert.Same(fabric, FabricManager.Instance);
		Assert.Single(fabric.GetComponentsInChildren<Fabric.Component>(), c => c.Name == "Audio_MUS_MUS_Home");
		Assert.Equal(20, AudioComponentInfo.componentInfoByEventNameDict.Count);
		Assert.All(AudioComponentInfo.componentInfoByEventNameDict.Values, infos => Assert.Single(infos));
	}

	[Fact]
	public void ModuleShowsMoveTheAudioStateAndRunEnterThenExitTriggers()
	{
		Start();
		Action<string, string> send = (name, module) => AudioManager.AudioGameStateMgr.HandleMainMediatorNotification(new Notification(name, module));
		Action<string> show = module => send("moduleStackShow", module);
		string log = Capture(() =>
		{
			show("module_home");
			show("module_card_browser");
			Engine.Run(1f);
			send("moduleStackPop", "module_gacha");
			show("module_home");
			show("module_get_new_card");
			show("module_gacha");
			show("module_get_new_card");
			show("module_story_board");
			show("module_story_board");
			show("module_story_board");
		});
		// Returning to module_home logs its unpause before the card browser's close sound. Popping
		// module_gacha, and later showing it, logs nothing, and module_story_board shown three
		// times logs its page sound once.
		Assert.Equal(new[] { "StopSound MUS/Loading", "PlaySound MUS/Home", "PlaySound SFX/CardBrowser/Open", "PauseSound MUS/Home",
			"UnpauseSound MUS/Home", "PlaySound SFX/CardBrowser/Close", "PlaySound SFX/Enlist/GetCard", "PlaySound SFX/Tutorial/Page" }, Sounds(log));
	}

	[Fact]
	public void CommandsPlayPauseResumeSaveAndDelaySounds()
	{
		Start();
		string log = Capture(() => Exec(C(Cmd.PlayMusic, "MUS/Home"), C(Cmd.PlayMusic, "MUS/Home"), C(Cmd.SaveCurrentMusic),
			C(Cmd.PauseMusic, "MUS/Quest"), C(Cmd.PauseMusic, "MUS/Home"),
			C(Cmd.PlayOrResumeMusic, "MUS/Quest"), C(Cmd.PlayOrResumeMusic, "MUS/Home"), C(Cmd.StopMusic), C(Cmd.PlaySavedMusic),
			C(Cmd.PlayAmbience, "AMB/Home"), C(Cmd.SaveCurrentAmbience), C(Cmd.StopAmbience), C(Cmd.PlaySavedAmbience),
			C(Cmd.PauseSound, "AMB/Home"), C(Cmd.PauseSound, "AMB/Home"), C(Cmd.ResumeSound, "AMB/Home"),
			C(Cmd.PlaySfx, "SFX/Card/Turkey"), C(Cmd.StopSfx, "SFX/Card/Turkey"), C(Cmd.PlaySfxDelayed, "SFX/Card/Druid", 0, 0.5f, 0.5f)));
		// Playing the track that is already playing, pausing a track other than the current one,
		// and pausing a sound that is already paused add no lines. PlaySavedMusic brings back
		// MUS/Home, which was saved before the stop.
		Assert.Equal(new[] { "StopSound MUS/Loading", "PlaySound MUS/Home", "PauseSound MUS/Home", "PlaySound MUS/Quest",
			"StopSound MUS/Quest", "UnpauseSound MUS/Home", "StopSound MUS/Home", "PlaySound MUS/Home",
			"PlaySound AMB/Home", "StopSound AMB/Home", "PlaySound AMB/Home", "PauseSound AMB/Home", "UnpauseSound AMB/Home",
			"PlaySound SFX/Card/Turkey", "StopSound SFX/Card/Turkey" }, Sounds(log));
		// Both delay values are 0.5 s, so the Druid sound must still be silent at 0.45 s and
		// playing by 0.55 s.
		Engine.Run(0.45f);
		Assert.False(Sound("SFX/Card/Druid").IsPlaying);
		Engine.Run(0.1f);
		Assert.True(Sound("SFX/Card/Druid").IsPlaying);
	}

	[Fact]
	public void FadesPauseAtSilenceAndResumeWhileDuckingAndMusicOffScaleVolumes()
	{
		Start();
		Fabric.Component music = Sound("MUS/Home"), ambience = Sound("AMB/Home"), sfx = Sound("SFX/Card/Turkey");
		Exec(C(Cmd.PlayMusic, "MUS/Home"), C(Cmd.PauseMusic, "MUS/Home", 0, 1f));
		Engine.Run(0.5f);
		// The music starts at 0.8, so halfway through the one-second fade it is about 0.4; it
		// pauses only once the fade reaches 0.
		Assert.InRange(music.Volume, 0.35f, 0.45f);
		Assert.False(music.IsPaused);
		Engine.Run(0.6f);
		Assert.True(music.IsPaused);
		Assert.Equal(0f, music.Volume);

		Exec(C(Cmd.ResumeMusic, "", 1f));
		Assert.False(music.IsPaused);
		Engine.Run(1.1f);
		Assert.Equal(0.8f, music.Volume);
		Exec(C(Cmd.PauseMusic, "MUS/Home", 0, 1f));
		Engine.Run(0.3f);
		// A resume sent 0.3 s into a fade-out cancels the pending pause, and the music returns to
		// 0.8.
		Exec(C(Cmd.ResumeMusic, "", 0.5f));
		Engine.Run(1f);
		Assert.False(music.IsPaused);
		Assert.Equal(0.8f, music.Volume);

		Exec(C(Cmd.DuckMusic, "", 0.25f, 0.5f), C(Cmd.DuckAmbience, "", 0.5f, 0.5f));
		Engine.Run(0.6f);
		Assert.Equal(0.25f, AudioManager.VolumeFade.MusDuckingVolume);
		// Each expected volume is the base volume times the ducking amount: music 0.8 × 0.25 =
		// 0.2, ambience 1 × 0.5 = 0.5, and sfx, which is not ducked, stays at 1.
		Assert.Equal(new[] { 0.2f, 0.5f, 1f }, new[] { music.Volume, ambience.Volume, sfx.Volume });
		AudioManager.Instance.MusicOn = false;
		Engine.Step();
		Assert.Equal(new[] { 0f, 0.5f, 1f }, new[] { music.Volume, ambience.Volume, sfx.Volume });
	}

	[Fact]
	public void AnUnduckDuringALongerDuckEndsAtFullVolume()
	{
		Start();
		Exec(C(Cmd.DuckMusic, "", 0.2f, 1f), C(Cmd.DuckAmbience, "", 0.2f, 1f));
		Engine.Run(0.2f);
		// The 0.2 s unducks start 0.2 s into the 1 s ducks and must still win, so the ducking
		// volumes and the ambience end at 1 rather than at the duck's 0.2.
		Exec(C(Cmd.UnDuckMusic, "", 0.2f), C(Cmd.UnDuckAmbience, "", 0.2f));
		Engine.Run(1.2f);
		Assert.Equal(new[] { 1f, 1f }, new[] { AudioManager.VolumeFade.MusDuckingVolume, AudioManager.VolumeFade.AmbDuckingVolume });
		Assert.Equal(1f, Sound("AMB/Home").Volume);
	}

	[Fact]
	public void QuestStagesPickTheirMusicAmbienceAndFootsteps()
	{
		AudioManager audio = Start();
		string log = Capture(() =>
		{
			audio.CurrentQuestStageInternalName = "stage_forest";
			audio.LoadAndPlayQuestStageAmbience();
			audio.PlayQuestAdvanceSfx();
			Engine.Run(0.1f);
			Exec(C(Cmd.PlayMusic, "MUS/Home"));
			audio.CurrentQuestStageInternalName = "stage_cave";
			audio.CurrentQuestStageInternalName = "stage_forest";
			Exec(C(Cmd.PlayQuestStageMusic));
			audio.CurrentQuestStageInternalName = "stage_cave";
			audio.LoadAndPlayQuestStageAmbience();
			audio.PlayQuestAdvanceSfx();
			Engine.Run(1f);
		});
		// The grass footstep is logged before AMB/Forest, although the ambience was asked for
		// first. While quest music plays, switching to stage_cave swaps MUS/Quest/Forest for
		// MUS/Quest; the cave-then-forest switch made before PlayQuestStageMusic logs nothing.
		Assert.Equal(new[] { "PlaySound SFX/Quest/Advance/Grass", "PlaySound AMB/Forest", "StopSound MUS/Loading", "PlaySound MUS/Home",
			"StopSound MUS/Home", "PlaySound MUS/Quest/Forest", "StopSound MUS/Quest/Forest", "PlaySound MUS/Quest",
			"PlaySound SFX/Quest/Advance/Dirt", "StopSound AMB/Forest", "PlaySound AMB/Cave" }, Sounds(log));
		Assert.Contains("Warning: Quest footstep event not set for quest stage Cave", log);
		Assert.NotNull(FabricManager.Instance.GetComponentByName("Audio_AMB_AMB_Forest"));
		// The forest ambience bank outlasts the switch: it is still present right afterwards and
		// is gone, together with its event info, once another 1.1 s has passed.
		Engine.Run(1.1f);
		Assert.Null(FabricManager.Instance.GetComponentByName("Audio_AMB_AMB_Forest"));
		Assert.False(AudioComponentInfo.componentInfoByEventNameDict.ContainsKey("AMB/Forest"));
		Assert.True(Sound("AMB/Cave").IsPlaying);
	}

	[Fact]
	public void BattleResultsRunTheirCommandLists()
	{
		AudioManager audio = Start();
		Exec(C(Cmd.PlayMusic, "MUS/Home"));
		string log = Capture(() =>
		{
			audio.OnPlayerBattleVictory();
			audio.OnPlayerBattleDefeat();
			audio.OnBossBattleVictory();
			audio.OnBossBattleDefeat();
		});
		// Player results stop the current music and play a one-shot sound; boss results switch
		// music, so the boss defeat stops the MUS/Victory started just before it.
		Assert.Equal(new[] { "StopSound MUS/Home", "PlaySound SFX/Battle/Victory", "PlaySound SFX/Battle/Defeat",
			"PlaySound MUS/Victory", "StopSound MUS/Victory", "PlaySound MUS/Defeat" }, Sounds(log));
	}

	[Fact]
	public void CommandInfoDescribesEachCommandTypeOnceInTableOrder()
	{
		var info = AudioCommandInfo._audioCommandTypeInfoDict;
		Assert.Equal(Enum.GetValues(typeof(Cmd)).Cast<Cmd>(), AudioCommandInfo._audioCommandTypeInfoTable.Select(e => e._commandType));
		Assert.Equal(21, info.Count);
		Assert.All(info, pair => Assert.Equal(pair.Key, pair.Value._commandType));
		var pause = info[Cmd.PauseMusic];
		Assert.Equal(new object[] { Param.String, "Music Event Name", Param.Float, "Fade Out Time", 0f, 100f, Param.None },
			new object[] { pause._param1Type, pause._parameter1Name, pause._param2Type, pause._parameter2Name, pause._param2MinValue, pause._param2MaxValue, pause._param3Type });
		Assert.Equal(new object[] { "Max Delay", 20f, "Ducking Amount (0.0 - 1.0)", 1f, Param.None },
			new object[] { info[Cmd.PlaySfxDelayed]._parameter3Name, info[Cmd.PlaySfxDelayed]._param3MaxValue,
				info[Cmd.DuckMusic]._parameter1Name, info[Cmd.DuckMusic]._param1MaxValue, info[Cmd.StopMusic]._param1Type });
	}

	[Fact]
	public void AudioLogsStaySilentOutsideADevelopmentBuild()
	{
		string log = Capture(() =>
		{
			AudioManager.Instance.Init();
			AudioPreferences prefs = AudioManager.Preferences;
			prefs.ShowSoundLog = prefs.ShowDebugInfoLog = prefs.ShowVolumeUpdateLog = true;
			Engine.Step();
			Exec(C(Cmd.PlayMusic, "MUS/Home"), C(Cmd.DuckMusic, "", 0.5f, 0.1f));
			Engine.Run(0.2f);
		});
		// Turning on all three log preferences still gives no "AUDIO:" lines outside a development
		// build, while Fabric's own lines are still written.
		Assert.False(Versions.isDevelop);
		Assert.Contains("Fabric: PlaySound MUS/Home", log);
		Assert.DoesNotContain("AUDIO:", log);
	}

	[Fact]
	public void BadQuestStageNamesLogErrors()
	{
		AudioManager audio = Start();
		audio.CurrentQuestStageInternalName = "stage_forest";
		QuestStageAudioDataModel forest = audio.CurrentQuestStageData;
		string log = Capture(() => audio.CurrentQuestStageInternalName = "");
		Assert.Contains("Error: Quest stage internal name is invalid", log);
		// An empty stage name is rejected, and the forest data stays current.
		Assert.Same(forest, audio.CurrentQuestStageData);
		log = Capture(() => audio.CurrentQuestStageInternalName = "stage_moon");
		Assert.Contains("Error: No dictionary entry for quest stage stage_moon", log);
	}

	[Fact]
	public void SfxSwitchedOffAtStartPostsNoSfxAndSilencesTheRest()
	{
		// The switch is set before Start, so the audio is off from the start. It is static and is
		// restored in finally for later tests.
		SoundHelper.isSFXOn = false;
		try
		{
			Start();
			string log = Capture(() => Exec(C(Cmd.PlaySfx, "SFX/Card/Turkey"), C(Cmd.PlayAmbience, "AMB/Home")));
			Engine.Step();
			Assert.Equal(new[] { "PlaySound AMB/Home" }, Sounds(log));
			// With sfx off, ambience is still posted, but at volume 0, and music keeps its 0.8.
			Assert.Equal(new[] { 0f, 0f, 0.8f }, new[] { Sound("SFX/Card/Turkey").Volume, Sound("AMB/Home").Volume, Sound("MUS/Home").Volume });
		}
		finally
		{
			SoundHelper.isSFXOn = true;
		}
	}

	[Fact]
	public void ASecondAudioManagerIsDestroyed()
	{
		AudioManager first = AudioManager.Instance;
		AudioManager second = Add<AudioManager>("Second");
		// This uses == rather than Assert.Null because the second manager is destroyed but its
		// reference is not null, and only UnityEngine.Object's == counts a destroyed object as
		// null.
		Assert.True(second == null);
		Assert.Same(first, AudioManager.Instance);
	}
}
