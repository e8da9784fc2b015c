using System;
using System.Collections.Generic;

/// <summary>
/// Commands run on entering a game state (from a given previous state, or Any) or on leaving one
/// (to a given next state, or Any).
/// </summary>
[Serializable]
public class GameStateAudioTriggerModel
{
	public enum eTriggerType
	{
		TriggerOnEnter,
		TriggerOnExit,
	}

	public eTriggerType _triggerType;
	public AudioGameStateManager.eAudioGameState _previousState;
	public AudioGameStateManager.eAudioGameState _nextState;
	public List<AudioCommandModel> _audioCommands = new List<AudioCommandModel>();
}

/// <summary>
/// The game-state triggers and the battle result command lists.
/// </summary>
public class GameStateAudioTriggerData : AudioDataAsset< GameStateAudioTriggerData >
{
	public List<GameStateAudioTriggerModel> gameStateAudioTriggerData = new List<GameStateAudioTriggerModel>();
	public List<AudioCommandModel> _arenaBattleVictoryAudioCommands = new List<AudioCommandModel>();
	public List<AudioCommandModel> _arenaBattleDefeatAudioCommands = new List<AudioCommandModel>();
	public List<AudioCommandModel> _questBattleVictoryAudioCommands = new List<AudioCommandModel>();
	public List<AudioCommandModel> _questBattleDefeatAudioCommands = new List<AudioCommandModel>();
}
