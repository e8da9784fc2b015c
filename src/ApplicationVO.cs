/*
 * Holds process-wide state as public static fields that any code can read or overwrite: version
 * strings, identifiers, server choice and URLs, login and session data. serverSelected names an
 * environment, and both GetGameID and IsProductServer derive their answers from it.
 * currentTimestamp adds the stored deltaTime offset to the local clock. OnDestroy resets only part
 * of this state.
 */
using UnityEngine;
using System.Collections.Generic;
using PrivetorUtilities;
using System;

public class ApplicationVO
{
	public static string gameVersion = Versions.game_version;
	public static string stringVersion = "0.0.0";
	public static string gdsVersion = "0.0.0";
	public static string locale = "en";
	public static string game_id = "1344";
	public static string salesforce_shortName = "thg_1344";
	public static string UDID = "231004";
	public static string mobileId = string.Empty;
	
	public static string uid = null;
	public static string world = null;
	public static string naid = string.Empty;
	public static string loginToken = null;
	
	// for server connection
	public static Dictionary<string,string> serverDict = new Dictionary<string,string>()
	{
		{"Alpha", "http://alpha.cardgame.example/cardserver/public/"},
		{"Beta", "https://beta.cardgame.example/public/"},
		{"Stage", "https://203.0.113.10/public/"},
        {"Prod", "https://www.cardgame.example/public/"}
	};
	
	public static string serverSelected = "Prod";
	public static string apiServer = null;			// The stable API server URL
	public static string rootServer;	// used for game URL redirection
	public static string appUrl = null;			// The URL provided as per the current API server
	public static string cdnUrl = null;
	public static string gangster = null;	

	// for loader card troop json controller
	public static string sessionId = null;
	public static string playerId = null;
	public static string capitalId = null;
	public static string waterDragonOutpostId = null;
	public static int serverTimeStamp = 0;


	/// <summary>
	/// Local Unix time plus deltaTime, read at each call; e.g. local 1000 with deltaTime -5 gives
	/// 995.
	/// </summary>
	public static int currentTimestamp() {
		return Utils.ToUnixTime(DateTime.Now) + deltaTime;
	}
	
	public static int deltaTime = 0;

    // Chat server info
    public static ChatInfoVO chatInfo = null;


	public static string item_group = null;
	
	public static bool ForbidServerURLRedirection = false;

	/// <summary>
	/// Clears only uid and world; every other field keeps its value.
	/// </summary>
	public static void OnDestroy() {
		uid = null;
		world = null;
	}

	/// <summary>
	/// "Prod" and "Delta" each map to their own ID; any other name, including "Alpha", "Beta" and
	/// "Stage", falls through to the final return.
	/// </summary>
	public static string GetGameID() {
		if( serverSelected == "Prod" )
		{
		    return "137";
		}
		else if( serverSelected == "Delta" )
        {
            return "1309";
        }
		return "1057";
	}
	
	/// <summary>
	/// Exact, case-sensitive comparison, so "prod" returns false.
	/// </summary>
	public static bool IsProductServer() 
	{
		return serverSelected == "Prod";
	}
}
