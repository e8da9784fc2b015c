using UnityEngine;
using PrivetorUtilities;

public class Versions : MonoBehaviour {

	static string manu_game_version = "1.0.1";

	static string auto_game_version = "1.0.1";

	static string manu_with_serverlist = "true";
	static string auto_with_serverlist = "false";

    public static string game_version {
		get {
			if (auto_game_version.Contains("{")) return manu_game_version;
			return auto_game_version;
		}
	}

	public static bool isDevelop{
		get{ 
			#if UNITY_EDITOR
            return true;
			#elif DEVELOP
			return false;
			#else
			return false;
			#endif
		}
	}

	public UILabel lb_app_version;
	public UILabel lb_svn_version;


    void   Awake()
    {
    }

	void OnEnable () {
        Utils.SetLabel(lb_app_version, "app version: " + game_version);
	}



}
