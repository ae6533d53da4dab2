using UnityEngine;
using Analytics;
using System.IO;

/// <summary>
/// Starts the Flurry session and logs a launch on every start, plus an Install event the first
/// time.
/// </summary>
public class FlurryManager : MonoBehaviour {	// Use this for initialization

	void Start () {
		Flurry.Instance.StartSession("", "YOUR_FLURRY_API_KEY");
		Flurry.Instance.LogEvent("Game Starts");

		// A marker file in the data folder records the first run.
		string filepath = Path.Combine(Application.persistentDataPath, "Panda.file2");
		if(!File.Exists(filepath)){
			FileStream fs = new FileStream(filepath , FileMode.Create , FileAccess.Write );
			StreamWriter writer = new StreamWriter(fs);
			writer.WriteLine("PandaFlurryInit");
			writer.Close();
			fs.Close();
			Flurry.Instance.LogEvent("Install");
		}
	}

	public void logButtonPress(string buttonName){
		Flurry.Instance.LogEvent (buttonName + " Button Pressed");
	}

	public static void logGeneral(string message){
		Flurry.Instance.LogEvent (message);
	}

	public void logResetButtonPress(){
		Flurry.Instance.LogEvent ("Reset Button Pressed", new System.Collections.Generic.Dictionary<string, string>{{"LVL", GameManager.instance.level.ToString()}});
	}

	/// <summary>
	/// Logs the idle money collected, with the caller's parameters.
	/// </summary>
	public static void logIdleMoneyCollected(System.Collections.Generic.Dictionary<string, string> parameters){
		Flurry.Instance.LogEvent ("Idle Money Collected", parameters);
	}


}
