/*
 * Keeps one persistent controller holding which levels are unlocked, stored in levelInfo.dat under
 * the persistent data path as an int count followed by one byte per flag. Awake makes the first
 * instance the static controller and loads or creates the file, and any later copy destroys
 * itself. Update handles an Alt+U unlock-all and plays the music only in the menu scenes.
 */
using UnityEngine;
using System.IO;
[System.Serializable]
class LevelInfo
{
	public bool[] levelDatas;
}


public class GameController : MonoBehaviour {

	public static GameController controller;
	public bool[] levelDatas;
	public bool dirtyData;
	public bool audioMute;

	void Awake () {
		if (controller == null) {
			DontDestroyOnLoad(gameObject);
			// The 18 slots matter only when no file exists. Otherwise Load replaces the array with
			// the saved one, whose length is the stored count.
			levelDatas = new bool[18];
			controller = this;
			dirtyData = false;
			audioMute = false;
			Load ();
		}else if(controller != this)
		{
			Destroy(gameObject);
		}
	}

	public void Save()
	{
		FileStream file = File.Open(Application.persistentDataPath + "/levelInfo.dat", FileMode.Open);
		LevelInfo data = new LevelInfo();
		data.levelDatas = levelDatas;
		WriteLevelInfo (file, data); 
		file.Close ();
	}

	public void Load()
	{
		if (File.Exists (Application.persistentDataPath + "/levelInfo.dat")) {
			
			FileStream file = File.Open (Application.persistentDataPath + "/levelInfo.dat", FileMode.Open);
			LevelInfo data = ReadLevelInfo (file);
			file.Close ();
			levelDatas = data.levelDatas;
		} else {
			// With no file, only level 0 starts unlocked, and the defaults are written at once so
			// that Save, which opens with FileMode.Open, finds the file.
			levelDatas[0] = true;
			for (int i = 1; i < levelDatas.Length; i++) {
				levelDatas [i] = false;
			}

			FileStream file = File.Open(Application.persistentDataPath + "/levelInfo.dat", FileMode.Create);
			LevelInfo data = new LevelInfo();
			data.levelDatas = levelDatas;
			WriteLevelInfo (file, data);
			file.Close ();
		}
	}

	static void WriteLevelInfo(Stream stream, LevelInfo data)
	{
		BinaryWriter writer = new BinaryWriter(stream);
		// A null array is written as count 0, which ReadLevelInfo reads back as an empty array.
		int count = data.levelDatas == null ? 0 : data.levelDatas.Length;
		writer.Write (count);
		for (int i = 0; i < count; i++) {
			writer.Write (data.levelDatas [i]);
		}
		writer.Flush ();
	}

	static LevelInfo ReadLevelInfo(Stream stream)
	{
		BinaryReader reader = new BinaryReader(stream);
		LevelInfo data = new LevelInfo();
		int count = reader.ReadInt32 ();
		data.levelDatas = new bool[count];
		for (int i = 0; i < count; i++) {
			data.levelDatas [i] = reader.ReadBoolean ();
		}
		return data;
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.U)) { // Unlock
			if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) {
				// dirtyData makes LevelSelect restyle its buttons on its next Update.
				dirtyData = true;
				for (int i = 0; i < levelDatas.Length; i++) {
					levelDatas [i] = true;
				}
				controller.Save();
			}
		}
		if (Application.loadedLevelName == "MainMenu" || 
		    Application.loadedLevelName == "LevelSelect" ||
		    Application.loadedLevelName == "MireRelSplash") { // Play Music in the main menu.
			if(!GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Play ();
		} else {
				GetComponent<AudioSource>().Stop ();
		}




	}
	void OnDestroy()
	{
		if (controller == this) { //the static only goes to one instance making it persistent in the proper order, other instances are destroyed. This is to make sure we don't destroy the one instance that is still around during a persistent object transition.
			Save ();
		}
	}



}
