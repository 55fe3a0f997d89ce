using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The player's settings and progress. saveToFile writes them to persistentDataPath, and Instance
/// reads that file back when there is one.
/// </summary>
public class SaveValue {

	private static SaveValue instance;
	private static string fileLocation = Application.persistentDataPath + "/SaveValue.xml";

	public bool	SOUND;
	public bool	MUSIC;
	public float	MusicVolume;
	public float	SoundVolume;
	public bool	FULLSCREEEN;
	public bool	IN_DEMO;
	public bool	GotNewAch;
	public int	UnlockedLevel;
	public bool[]	SudahMain = new bool[100];
	public bool[]	ACHIEVEMENT = new bool[20];
	public int[]	IDAch = {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19};

	[XmlIgnore]
	public bool	IsLoading;
	[XmlIgnore]
	public GameObject	TIME_NOW;

	public static SaveValue Instance {
		get {
			if (instance == null) {
				if (File.Exists(fileLocation)) {
					using (StreamReader r = File.OpenText(fileLocation)) {
						instance = (SaveValue) new XmlSerializer(typeof(SaveValue)).Deserialize(r);
					}
				} else {
					instance = new SaveValue();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// A player with no saved file gets the defaults: sound and music on at full volume. A saved
	/// player is kept as read.
	/// </summary>
	public void newGame(){
		if (!File.Exists(fileLocation)) {
			SOUND = true;
			MUSIC = true;
			MusicVolume = 1;
			SoundVolume = 1;
		}
	}

	public void saveToFile(){
		using (StreamWriter w = new StreamWriter(fileLocation)) {
			new XmlSerializer(typeof(SaveValue)).Serialize(w, this);
		}
	}

	/// <summary>
	/// Unlocks the achievement once: a new one sets GotNewAch and is saved at once.
	/// </summary>
	public void checkRequired(int id){
		if (!ACHIEVEMENT[id]) {
			ACHIEVEMENT[id] = true;
			GotNewAch = true;
			saveToFile();
		}
	}
}
