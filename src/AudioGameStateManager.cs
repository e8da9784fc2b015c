/*
 * Maps module show notifications to audio game states and runs configured audio commands when the
 * state changes. Init first builds a lookup from module name to detect rows out of the static
 * table, then splits the trigger data into enter and exit dictionaries; both must exist before any
 * notification arrives. HandleMainMediatorNotification passes the shown module's name to
 * DetectGameStateChanges. That method picks the next state from the current one and, on a change,
 * runs the matching enter commands of the new state and then the exit commands of the old one. The
 * current state, the previous state and the last recognised module name persist between
 * notifications.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using PureMVC.Interfaces;

/// <summary>
/// Class used to manage the audio aspect of game states.
/// </summary>
public class AudioGameStateManager
{
    /// <summary>
    /// Any is 0, so it is also the starting value of the current state, and it serves as the
    /// wildcard previous or next state in detect rows and trigger entries. Value order matters
    /// because the re-show rule steps the state with ++, so TutorialStoryBoard1, 2 and 3 must stay
    /// consecutive.
    /// </summary>
    public enum eAudioGameState
    {
        Any = 0,
        Home,
        QuestMap,
        QuestStageSelect,
        Questing,
        QuestGetCard,
        QuestPreBattleVS,
        QuestBattle,
        QuestBattleResults,
        LevelUp,
        ArenaSelect,
        ArenaLobby,
        ArenaPreBattleVS,
        ArenaBattle,
        ArenaBattleResults,
        Enlist,
        EnlistGetCard,
        SquadOverview,
        SquadEdit,
        CardBrowser,
        Enhance,
        EnhanceAnim,
        EnhanceShowCard,
        EnhanceResult,
        BossBattleSelect,
        BossPreBattleVS,
        BossBattle,
        BossBattleResults,
        Shop,
        Inventory,
        Vault,
        Mail,
        Unused01,
        Unused02,
        Unused03,
        Evolve,
        EvolveAnim,
        EvolveShowCard,
        EvolveResult,
        TutorialStoryBoard1,
        TutorialStoryBoard2,
        TutorialStoryBoard3,
        TutorialFactionSelect,
        TutorialFactionConfirm,
        PlayerInfo,
        PointsDispatch,
        LoginReward,
    }

    /// <summary>
    /// One row of the detect table. Showing the module named by _moduleShowNotificationValue moves
    /// to _gameState; when several rows share that module, a row applies only from its
    /// _previousGameState. _incStateOnModuleReShow makes a repeated show of the same module advance
    /// to the next enum value instead.
    /// </summary>
    private class GameStateDetectInfo
    {
        public AudioGameStateManager.eAudioGameState _gameState;
        public string _moduleShowNotificationValue;
        public AudioGameStateManager.eAudioGameState _previousGameState;
        public bool _incStateOnModuleReShow;

        /// <summary>
        /// incStateOnReShow defaults to false, and only the story board row passes true.
        /// </summary>
        public GameStateDetectInfo(AudioGameStateManager.eAudioGameState gameState,
            string moduleShowNotificationValue,
            AudioGameStateManager.eAudioGameState previousGameState,
            bool incStateOnReShow = false)
        {
            _gameState = gameState;
            _moduleShowNotificationValue = moduleShowNotificationValue;
            _previousGameState = previousGameState;
            _incStateOnModuleReShow = incStateOnReShow;
        }
    }

    /// <summary>
    /// Row order is significant: rows with the same module name are collected in this order, and
    /// the first whose previous state matches the current one wins. Several module names appear
    /// more than once and are told apart only by the current state. For example, module_versus_anim
    /// leads to QuestPreBattleVS from Questing or QuestMap, to ArenaPreBattleVS from ArenaLobby and
    /// to BossPreBattleVS from BossBattleSelect.
    /// </summary>
    static GameStateDetectInfo[] _gameStateDetectTable =
    {
        new GameStateDetectInfo(eAudioGameState.Home, "module_home", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.QuestMap, "module_quest", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.Questing, "module_questing", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.QuestGetCard, "module_get_new_card", eAudioGameState.Questing),
        //Quest flow
        new GameStateDetectInfo(eAudioGameState.QuestPreBattleVS, "module_versus_anim", eAudioGameState.Questing),
        new GameStateDetectInfo(eAudioGameState.QuestPreBattleVS, "module_versus_anim", eAudioGameState.QuestMap),
        new GameStateDetectInfo(eAudioGameState.QuestBattle, "module_pvp_fighting", eAudioGameState.QuestPreBattleVS),
        new GameStateDetectInfo(eAudioGameState.QuestBattleResults, "module_pvp_result", eAudioGameState.QuestBattle),
        new GameStateDetectInfo(eAudioGameState.LevelUp, "module_level_up_anim", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.ArenaSelect, "module_arena_lobby", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.ArenaLobby, "module_small_arena", eAudioGameState.Any),
        //Arena flow
        new GameStateDetectInfo(eAudioGameState.ArenaPreBattleVS, "module_versus_anim", eAudioGameState.ArenaLobby),
        new GameStateDetectInfo(eAudioGameState.ArenaBattle, "module_pvp_fighting", eAudioGameState.ArenaPreBattleVS),
        new GameStateDetectInfo(eAudioGameState.ArenaBattleResults, "module_pvp_result", eAudioGameState.ArenaBattle),
        new GameStateDetectInfo(eAudioGameState.Enlist, "module_gacha", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.EnlistGetCard, "module_get_new_card", eAudioGameState.Enlist),
        new GameStateDetectInfo(eAudioGameState.SquadOverview, "module_deck_manager", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.SquadEdit, "module_new_deck_editor", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.CardBrowser, "module_card_browser", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.Enhance, "module_card_enhance", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.EnhanceAnim, "module_card_merge_result", eAudioGameState.Enhance),
        new GameStateDetectInfo(eAudioGameState.EnhanceShowCard, "module_upgrade_card_anim", eAudioGameState.EnhanceAnim),
        new GameStateDetectInfo(eAudioGameState.EnhanceResult, "module_card_merge_result", eAudioGameState.EnhanceShowCard),
        new GameStateDetectInfo(eAudioGameState.Evolve, "module_evolve_evolve", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.EvolveAnim, "module_evolve_result", eAudioGameState.Evolve),
        new GameStateDetectInfo(eAudioGameState.EvolveShowCard, "module_upgrade_card_anim", eAudioGameState.EvolveAnim),
        new GameStateDetectInfo(eAudioGameState.EvolveResult, "module_evolve_result", eAudioGameState.EvolveShowCard),
        new GameStateDetectInfo(eAudioGameState.BossBattleSelect, "module_boss_list", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.BossPreBattleVS, "module_versus_anim", eAudioGameState.BossBattleSelect),
        new GameStateDetectInfo(eAudioGameState.BossBattle, "module_boss_fighting", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.BossBattleResults, "MODULE_PVE_RESULT", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.Shop, "module_shop", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.Inventory, "module_inventory", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.Vault, "module_global_inventory", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.Mail, "module_inbox", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.TutorialStoryBoard1, "module_story_board", eAudioGameState.Any, true),
        new GameStateDetectInfo(eAudioGameState.TutorialFactionSelect, "module_faction", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.TutorialFactionConfirm, "module_faction_desc", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.PlayerInfo, "module_player_info", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.PointsDispatch, "module_points_dispatch", eAudioGameState.Any),
        new GameStateDetectInfo(eAudioGameState.LoginReward, "module_login_reward", eAudioGameState.Any),
    };

    /// <summary>
    /// Initialize the Audio Game State Manager data.
    /// </summary>
    public void Init()
    {
        // Both lookups must be built before the first notification, because DetectGameStateChanges
        // reads both dictionaries directly.
        InitGameStateDetectInfo();
        InitGameStateAudioTriggerHandler();
    }

    /// <summary>
    /// Handle MainMediator notifications being sent.
    /// </summary>
    /// <param name="notification"></param>
    public void HandleMainMediatorNotification(PureMVC.Interfaces.INotification notification)
    {
        // Only moduleStackShow is acted on; every other notification name falls through and is
        // ignored.
        switch (notification.Name)
        {

            case "moduleStackShow":
                StringBuilder sb = new StringBuilder();
                sb.Append("MainMediator notification:");
                sb.AppendFormat("  Name={0}", notification.Name);
                sb.AppendFormat("  Body={0}", notification.Body);
                AudioManager.Instance.LogDebugInfo(sb.ToString());

                // The body is expected to be the shown module's name; a body that is not a string
                // arrives here as null.
                DetectGameStateChanges(notification.Body as string);
                break;
        }
    }

    /// <summary>
    /// Initialize the GameStateDetectInfo dictionary;
    /// The Dictionary is indexed by module show name. Entries in the dictionary 
    /// are lists of GameStateDetectInfo entries.
    /// If the list has only one entry the use that entry's GameState
    /// If the list has more than one entry then lookup the next GameState
    /// from the dictionary by its current state.
    /// </summary>
    void InitGameStateDetectInfo()
    {
        // The dictionary is built once. A repeat call only logs an error and leaves the existing
        // lookup unchanged.
        if (_gameStateDetectInfoDict == null)
        {
            AudioManager.Instance.LogDebugInfo("Init Game State Detect Info Dictionary.");
            _gameStateDetectInfoDict = new Dictionary<string, List<GameStateDetectInfo>>();

            foreach (GameStateDetectInfo gameStateInfo in _gameStateDetectTable)
            {
                List<GameStateDetectInfo> gameStateInfolist = null;

                if (!_gameStateDetectInfoDict.TryGetValue(gameStateInfo._moduleShowNotificationValue,
                    out gameStateInfolist))
                {
                    gameStateInfolist = new List<GameStateDetectInfo>();
                    _gameStateDetectInfoDict.Add(gameStateInfo._moduleShowNotificationValue, gameStateInfolist);
                    AudioManager.Instance.LogDebugInfo(string.Format("Created new Game State Detect Info Dictionary entry for module {0}",
                                                                        gameStateInfo._moduleShowNotificationValue));
                }

                // Rows are appended in table order, which fixes the order DetectGameStateChanges
                // tests them in.
                gameStateInfolist.Add(gameStateInfo);
                AudioManager.Instance.LogDebugInfo(
                    string.Format("Added Game State Detect Info Table entry for module {0} position {1}",
                                    gameStateInfo._moduleShowNotificationValue, gameStateInfolist.Count - 1));
            }
        }
        else
        {
            Debug.LogError("AudioManager: Game State Detect Info Dictionary already initialized.");
        }
    }

    /// <summary>
    /// Enter triggers, keyed by the state being entered (the trigger's _nextState). Each list is
    /// filtered at run time by the trigger's _previousState.
    /// </summary>
    Dictionary<AudioGameStateManager.eAudioGameState, List<GameStateAudioTriggerModel>> _gameStateEnterTriggerDict;

    /// <summary>
    /// Exit triggers, keyed by the state being left (the trigger's _previousState). Each list is
    /// filtered at run time by the trigger's _nextState.
    /// </summary>
    Dictionary<AudioGameStateManager.eAudioGameState, List<GameStateAudioTriggerModel>> _gameStateExitTriggerDict;

    /// <summary>
    /// Starts at Any (0) until the first recognised module is shown.
    /// </summary>
    eAudioGameState _currentGameState;

    /// <summary>
    /// Updated only when the state actually changes, so it holds the state before the latest
    /// transition.
    /// </summary>
    eAudioGameState _prevGameState;

    /// <summary>
    /// Name of the last shown module that was found in the detect lookup; it is read only by the
    /// re-show increment rule.
    /// </summary>
    string _prevShowModuleName = string.Empty;

    // Module show notification name to game state mapping dictionary
    Dictionary<string, List<GameStateDetectInfo>> _gameStateDetectInfoDict;

    /// <summary>
    /// Detect game state changes from module show event notifications.
    /// </summary>
    /// <param name="showModuleName">Name of module being shown</param>
    void DetectGameStateChanges(string showModuleName)
    {
        // The state is saved here so that a change can be detected after the lookup. A module name
        // absent from the lookup leaves both the state and _prevShowModuleName untouched.
        eAudioGameState prevState = _currentGameState;

        // Lookup table for next state
        List<GameStateDetectInfo> gameStateInfolist = null;

        if (_gameStateDetectInfoDict.TryGetValue(showModuleName, out gameStateInfolist))
        {
            if (gameStateInfolist.Count == 1)
            {
                // With a single row, the previous-state column is not used to choose. For example,
                // showing module_story_board from Home gives TutorialStoryBoard1. Showing it again
                // right after gives TutorialStoryBoard2, then TutorialStoryBoard3, each by
                // incrementing the enum. Any other recognised module shown in between resets this
                // chain.
                GameStateDetectInfo stateInfo = gameStateInfolist[0];

                // Special case state handling ..
                if (stateInfo._incStateOnModuleReShow && showModuleName.CompareTo(_prevShowModuleName) == 0)
                {
                    // Increment to next game state...
                    _currentGameState++;
                }
                else
                {
                    // A single row with a specific previous state is still applied
                    // unconditionally; this branch only logs so that the table can be checked.
                    if (stateInfo._previousGameState != AudioGameStateManager.eAudioGameState.Any)
                    {
                        AudioManager.Instance.LogDebugInfo(
                            string.Format("Game state detect table entry for module {0} has only one entry but previous state is not set to Any",
                                            showModuleName));
                    }

                    _currentGameState = stateInfo._gameState;
                }
            }
            else
            {
                // With several rows, the first row whose previous state equals the current one is
                // picked. If none match, the state stays as it is; for example, showing
                // module_pvp_result while in Home changes nothing.
                foreach (GameStateDetectInfo stateInfo in gameStateInfolist)
                {
                    // Rows with Any in a shared list are reported here as a table consistency
                    // check. Such a row can still match while the current state is Any.
                    if (stateInfo._previousGameState == AudioGameStateManager.eAudioGameState.Any)
                    {
                        AudioManager.Instance.LogDebugInfo(
                            string.Format("Game state detect table entry for module {0} has more than one entry but previous state is set to Any",
                                            showModuleName));
                    }

                    if (stateInfo._previousGameState == _currentGameState)
                    {
                        _currentGameState = stateInfo._gameState;
                        break;
                    }
                }
            }

            // This is recorded even when the state did not change, so the re-show rule compares
            // against the last recognised module rather than the last state change.
            _prevShowModuleName = showModuleName;
        }

        // Nothing runs unless the state changed, so re-showing a module that maps to the same
        // state triggers no audio.
        if (_currentGameState != prevState)
        {
            _prevGameState = prevState;

            AudioManager.Instance.LogDebugInfo(string.Format("New audio game state: {0}", _currentGameState));

            // New game state entry state changes based on trigger
            List<GameStateAudioTriggerModel> gameStateEntryModelEntries;

            // Enter commands of the new state run first. A trigger fires when its _previousState
            // is Any or equals the state just left; for example, entering QuestBattle from
            // QuestPreBattleVS fires triggers whose previous state is Any or QuestPreBattleVS.
            if (_gameStateEnterTriggerDict.TryGetValue(_currentGameState, out gameStateEntryModelEntries))
            {
                foreach (GameStateAudioTriggerModel gameStateAudioTriggerModel in gameStateEntryModelEntries)
                {
                    if (gameStateAudioTriggerModel._previousState == eAudioGameState.Any
                        || gameStateAudioTriggerModel._previousState == _prevGameState)
                    {
                        AudioManager.Commands.ExecuteAudioCommands(gameStateAudioTriggerModel._audioCommands);
                    }
                }
            }

            // Prev game state exit state changes based on trigger
            List<GameStateAudioTriggerModel> gameStateExitModelEntries;

            // Exit commands of the old state run after the enter commands, so anything they stop
            // or change executes after the new state's commands have been issued.
            if (_gameStateExitTriggerDict.TryGetValue(_prevGameState, out gameStateExitModelEntries))
            {
                foreach (GameStateAudioTriggerModel gameStateAudioTriggerModel in gameStateExitModelEntries)
                {
                    if (gameStateAudioTriggerModel._nextState == eAudioGameState.Any
                        || gameStateAudioTriggerModel._nextState == _currentGameState)
                    {
                        AudioManager.Commands.ExecuteAudioCommands(gameStateAudioTriggerModel._audioCommands);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Set up dictionaries for audio commands to be executed when a given game state is entered
    /// or exited.
    /// </summary>
    void InitGameStateAudioTriggerHandler()
    {
        // Both dictionaries are recreated on every call, which discards any earlier entries.
        _gameStateEnterTriggerDict =
            new Dictionary<AudioGameStateManager.eAudioGameState, List<GameStateAudioTriggerModel>>();

        _gameStateExitTriggerDict =
            new Dictionary<AudioGameStateManager.eAudioGameState, List<GameStateAudioTriggerModel>>();

        GameStateAudioTriggerData stateTriggerData = GameStateAudioTriggerData.Instance;

        foreach (GameStateAudioTriggerModel gameStateAudioTriggerModel in stateTriggerData.gameStateAudioTriggerData)
        {
            // Triggers of any other type are not stored and never fire.
            switch (gameStateAudioTriggerModel._triggerType)
            {
                case GameStateAudioTriggerModel.eTriggerType.TriggerOnEnter:
                    List<GameStateAudioTriggerModel> enterEntry = null;

                    if (!_gameStateEnterTriggerDict.TryGetValue(gameStateAudioTriggerModel._nextState, out enterEntry))
                    {
                        enterEntry = new List<GameStateAudioTriggerModel>();
                        _gameStateEnterTriggerDict.Add(gameStateAudioTriggerModel._nextState, enterEntry);
                    }

                    enterEntry.Add(gameStateAudioTriggerModel);

                    AudioManager.Instance.LogDebugInfo(
                        string.Format("Add game state enter trigger dict entry for {0}",
                            gameStateAudioTriggerModel._nextState.ToString()));
                    break;

                case GameStateAudioTriggerModel.eTriggerType.TriggerOnExit:
                    List<GameStateAudioTriggerModel> exitEntry = null;

                    // Exit triggers are grouped by the state being left. A trigger whose
                    // _previousState is Any is therefore stored under Any and fires only when Any
                    // itself is left, which is the first transition after start-up.
                    if (!_gameStateExitTriggerDict.TryGetValue(gameStateAudioTriggerModel._previousState, out exitEntry))
                    {
                        exitEntry = new List<GameStateAudioTriggerModel>();
                        _gameStateExitTriggerDict.Add(gameStateAudioTriggerModel._previousState, exitEntry);
                    }

                    exitEntry.Add(gameStateAudioTriggerModel);

                    AudioManager.Instance.LogDebugInfo(
                        string.Format("Add game state exit trigger dict entry for {0}",
                            gameStateAudioTriggerModel._previousState.ToString()));
                    break;
            }
        }
    }
}
