/*
 * Describes the parameters each audio command type accepts, as a static table of entries keyed by
 * command type. Each entry holds the command type plus four parameter slots, and each slot has a
 * parameter type, a display name and a minimum and maximum value. The table array is built by its
 * field initializer. The static constructor then copies every entry into a dictionary keyed by
 * command type, so a lookup by type needs no scan. For every row, the slots whose type is not None
 * match the fields ExecuteAudioCommands reads: slot one goes to _param1ValueStr or
 * _param1ValueFloat, slot two to the matching _param2 field, and so on.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Meta and help info for each audio command
/// </summary>
public static class AudioCommandInfo
{
    /// <summary>
    /// One row of the table: a command type and four fixed parameter slots. Slots a command does
    /// not use are filled with eAudioCommandParamType.None, string.Empty and a 0 to 0 range, so
    /// every entry has the same shape whatever the number of arguments. For example, DuckMusic
    /// fills slot one with a Float for the ducking amount in the range 0 to 1 and slot two with a
    /// Float fade time from 0 to 100, and leaves slots three and four as None.
    /// </summary>
    public class AudioCommandTypeInfoEntry
    {
        /// <summary>
        /// Key of the entry. The static constructor uses it as the dictionary key, so two table
        /// rows with the same value cannot both be loaded.
        /// </summary>
        public AudioCommandModel.eAudioCommandType	_commandType;

        /// <summary>
        /// Kind of value slot one holds. None marks an unused slot, String marks a name such as an
        /// event name, and Float marks a number that is paired with the min and max below.
        /// </summary>
        public AudioCommandModel.eAudioCommandParamType	_param1Type;
        /// <summary>
        /// Label for slot one, for example "Music Event Name" or "Fade In Time". It is string.Empty
        /// whenever the slot type is None.
        /// </summary>
        public string									_parameter1Name;
        /// <summary>
        /// Lower bound for slot one. In the table, only Float slots use a non-zero range; String
        /// and None slots carry 0 here.
        /// </summary>
        public float									_param1MinValue;
        /// <summary>
        /// Upper bound for slot one. Ranges in the table include 0 to 1 for ducking amounts, 0 to
        /// 100 for fade times and 0 to 20 for delays. Nothing in this class checks or clamps a
        /// value against these bounds.
        /// </summary>
        public float									_param1MaxValue;

        /// <summary>
        /// Slot two follows the same rules as slot one. In the table it carries a fade time, or the
        /// minimum delay for PlaySfxDelayed; commands with one argument or none set it to None.
        /// </summary>
        public AudioCommandModel.eAudioCommandParamType	_param2Type;
        /// <summary>
        /// Label for slot two, such as "Fade Out Time" or "Min Delay"; empty when unused.
        /// </summary>
        public string									_parameter2Name;
        /// <summary>
        /// Lower bound for slot two; 0 in every row of the table.
        /// </summary>
        public float									_param2MinValue;
        /// <summary>
        /// Upper bound for slot two, for example 100 for fade times and 20 for the PlaySfxDelayed
        /// minimum delay.
        /// </summary>
        public float									_param2MaxValue;

        /// <summary>
        /// Slot three is used in the table only by PlaySfxDelayed, for its maximum delay; every
        /// other row sets it to None.
        /// </summary>
        public AudioCommandModel.eAudioCommandParamType	_param3Type;
        /// <summary>
        /// Label for slot three, "Max Delay" in the one row that uses it and empty elsewhere.
        /// </summary>
        public string									_parameter3Name;
        /// <summary>
        /// Lower bound for slot three; 0 in every row.
        /// </summary>
        public float									_param3MinValue;
        /// <summary>
        /// Upper bound for slot three; 20 for the PlaySfxDelayed maximum delay, 0 where the slot is
        /// unused.
        /// </summary>
        public float									_param3MaxValue;

        /// <summary>
        /// Slot four is None in every table row. It keeps all entries at the same four-slot shape.
        /// </summary>
        public AudioCommandModel.eAudioCommandParamType	_param4Type;
        /// <summary>
        /// Label for slot four; string.Empty in every row.
        /// </summary>
        public string									_parameter4Name;
        /// <summary>
        /// Lower bound for slot four; 0 in every row.
        /// </summary>
        public float									_param4MinValue;
        /// <summary>
        /// Upper bound for slot four; 0 in every row.
        /// </summary>
        public float									_param4MaxValue;

        /// <summary>
        /// Copies each argument into the field of the same slot, without validation. Table rows
        /// must follow this argument order: the command type, then for each of the four slots its
        /// param type, name, min and max. For example, the ResumeMusic row passes Float, "Fade In
        /// Time", 0 and 100 as slot one, followed by three unused groups of None, string.Empty, 0
        /// and 0.
        /// </summary>
        public AudioCommandTypeInfoEntry(AudioCommandModel.eAudioCommandType commandType,
                                         AudioCommandModel.eAudioCommandParamType param1Type,
                                         string parameter1Name, float param1MinValue, float param1MaxValue,
                                         AudioCommandModel.eAudioCommandParamType param2Type, 
                                         string parameter2Name, float param2MinValue, float param2MaxValue,
                                         AudioCommandModel.eAudioCommandParamType param3Type,
                                         string parameter3Name, float param3MinValue, float param3MaxValue,
                                         AudioCommandModel.eAudioCommandParamType param4Type,
                                         string parameter4Name, float param4MinValue, float param4MaxValue)
        {
            // This value later becomes the entry's dictionary key.
            _commandType = commandType;

            // Slot one fields are stored in the same type, name, min, max order as the parameters.
            _param1Type = param1Type;
            _parameter1Name = parameter1Name;
            _param1MinValue = param1MinValue;
            _param1MaxValue = param1MaxValue;

            // Slot two fields, stored in the same order as slot one.
            _param2Type = param2Type;
            _parameter2Name = parameter2Name;
            _param2MinValue = param2MinValue;
            _param2MaxValue = param2MaxValue;

            // Slot three fields, stored in the same order.
            _param3Type = param3Type;
            _parameter3Name = parameter3Name;
            _param3MinValue = param3MinValue;
            _param3MaxValue = param3MaxValue;

            // Slot four fields, stored in the same order.
            _param4Type = param4Type;
            _parameter4Name = parameter4Name;
            _param4MinValue = param4MinValue;
            _param4MaxValue = param4MaxValue;
        }
    }

    /// <summary>
    /// Data table with all scripting info about the audio commands
    /// </summary>
    public static AudioCommandTypeInfoEntry[] _audioCommandTypeInfoTable = new AudioCommandTypeInfoEntry[] {
        // Play music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlayMusic,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "Music Event Name",
                                       0.0f, 0.0f,	// not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,	// not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,	// not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),	// not used

		// Stop music
		new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.StopMusic,
									   AudioCommandModel.eAudioCommandParamType.None,
		                               string.Empty,
		                               0.0f, 0.0f,  // not used
		                               AudioCommandModel.eAudioCommandParamType.None,
		                               string.Empty,
		                               0.0f, 0.0f,  // not used
		                               AudioCommandModel.eAudioCommandParamType.None,
		                               string.Empty,
		                               0.0f, 0.0f,  // not used
		                               AudioCommandModel.eAudioCommandParamType.None,
		                               string.Empty,
		                               0.0f, 0.0f),  // not used

        // Pause music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PauseMusic,
                                       AudioCommandModel.eAudioCommandParamType.String, 
                                       "Music Event Name",
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade Out Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,	// not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
		                               0.0f, 0.0f), // not used

        // Resume music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.ResumeMusic,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade In Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,	// not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f), // not used

        // Save current music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.SaveCurrentMusic,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f), // not used

        // Play saved music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlaySavedMusic,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f), // not used

        // Play ambience
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlayAmbience,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "Ambience Event Name",
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

        // Stop ambience
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.StopAmbience,
                       				   AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

        // Save current ambience
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.SaveCurrentAmbience,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),
        
        // Play saved ambience
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlaySavedAmbience,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

		// Play or resume music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlayOrResumeMusic,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "Music Event Name",
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Resume Fade In Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f), // not used


        // Duck music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.DuckMusic,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Ducking Amount (0.0 - 1.0)",
                                       0.0f, 1.0f,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

        // UnDuck music
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.UnDuckMusic,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

        // Duck ambience
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.DuckAmbience,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Ducking Amount (0.0 - 1.0)",
                                       0.0f, 1.0f,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

        // UnDuck ambience
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.UnDuckAmbience,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

        // Play sfx
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlaySfx,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "SFX Event Name",
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),

        // Stop sfx
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.StopSfx,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "SFX Event Name",
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),
		// Quest stage music
		new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlayQuestStageMusic,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f),
        // Pause any sound event
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PauseSound,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "Audio Event Name",
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade In Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f), // not used

        // Resume any sound event
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.ResumeSound,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "Audio Event Name",
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Fade In Time",
                                       0.0f, 100.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f,  // not used
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f), // not used

        // Play sfx after a random delay
        new AudioCommandTypeInfoEntry( AudioCommandModel.eAudioCommandType.PlaySfxDelayed,
                                       AudioCommandModel.eAudioCommandParamType.String,
                                       "SFX Event Name",
                                       0.0f, 0.0f,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Min Delay",
                                       0.0f, 20.0f,
                                       AudioCommandModel.eAudioCommandParamType.Float,
                                       "Max Delay",
                                       0.0f, 20.0f,
                                       AudioCommandModel.eAudioCommandParamType.None,
                                       string.Empty,
                                       0.0f, 0.0f)
	};

    /// <summary>
    /// Dictionary for audio commands to auto wire visual and runtime behavior
    /// </summary>
    public static Dictionary<AudioCommandModel.eAudioCommandType, AudioCommandTypeInfoEntry> _audioCommandTypeInfoDict;

    /// <summary>
    /// Static constructor. In C# the static field initializer for _audioCommandTypeInfoTable runs
    /// before this body, so the array is fully built when the loop reads it. The body runs once,
    /// before the class is first used.
    /// </summary>
    static AudioCommandInfo()
    {
        // Created empty and filled only by the loop below, so it holds exactly the table's rows
        // once the constructor finishes.
        _audioCommandTypeInfoDict = new Dictionary<AudioCommandModel.eAudioCommandType, AudioCommandTypeInfoEntry>();
        // Walks the table in row order. Row order only sets the order of insertion; it has no
        // effect on lookups.
        foreach (var info in _audioCommandTypeInfoTable)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, and an exception in a
            // static constructor surfaces as TypeInitializationException on first use of
            // AudioCommandInfo. Each command type must therefore appear in the table at most once.
            // A type with no row has no key: an indexer lookup for it throws KeyNotFoundException,
            // while TryGetValue returns false.
            _audioCommandTypeInfoDict.Add(info._commandType, info);
        }
    }
}
