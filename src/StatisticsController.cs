using UnityEngine;


public class StatisticsController : MonoBehaviour
{
	public static StatisticsController instance = null;
	// Seconds since launch already added to the saved time.
	public float savedTime;


	void Start ()
	{
		// Names are rewritten on every Start; StatName looks them up by code, e.g. "taps" reads
		// Stat_Name_taps.
		JuicePrefs.SetString ("Stat_Name_time", "Time Played");
		JuicePrefs.SetString ("Stat_Name_taps", "Taps");
		JuicePrefs.SetString ("Stat_Name_monsters", "Monsters Killed");
		JuicePrefs.SetString ("Stat_Name_cages", "Cages Liberated");
		JuicePrefs.SetString ("Stat_Name_bosses", "Bosses Killed");
		JuicePrefs.SetString ("Stat_Name_prestige", "Hybernation Times");
		JuicePrefs.SetString ("Stat_Name_coins", "Gold Coins");
		JuicePrefs.SetString ("Stat_Name_flowers", "Purple Orquids");
		JuicePrefs.SetString ("Stat_Name_beans", "Magic Beans");
		instance = this;

	}
	


	// Update is called once per frame
	void Update ()
    {
	
	}

	public void addStat (string code, double value)
	{
		// Counters accumulate; an unset code starts at 0, so the first call creates it.
		JuicePrefs.SetDouble ("Stat_Value_" + code, JuicePrefs.GetDouble ("Stat_Value_" + code, 0) + value);
	}

	public string getStatName (string code)
	{
		return JuicePrefs.GetString ("Stat_Name_" + code, string.Empty);
	}

	public double getStatValue (string code)
	{
		return JuicePrefs.GetDouble ("Stat_Value_" + code, 0);
	}

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // When the app goes to background, adds the seconds since the last save to the saved time.
            JuicePrefs.SetDouble("Stat_Value_time", JuicePrefs.GetDouble("Stat_Value_time", 0) + Time.time - savedTime);
            savedTime = Time.time;
        }
    }

}
