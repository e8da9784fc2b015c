/*
 * The player's achievements, each a name and an icon resource name.
 */
using System.Collections.Generic;

public class AchievementVO
{
	public List<Achievement> achievements = new List<Achievement>();

	public class Achievement
	{
		public string name;
		public string icon;
	}
}
