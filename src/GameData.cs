/*
 * Keeps settings and records behind static properties on one GameData object that survives scene
 * loads. The first read of Instance finds or creates the tagged object, then swaps in a delegate
 * that only returns the cached instance. Awake fills in defaults and overlays the save file. Save
 * writes the file as JSON text turned into UTF-8 bytes and passed through PelraVio.Sec.encrypt,
 * and LoadSavedData reverses those steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoBehaviour {
	public static GameData instance = null;
	
	public delegate GameData InstanceStep();
	/// <summary>
	/// Reuses a GameObject tagged GameData, adding the component if it is missing, or creates one.
	/// It then sets current to then, so later Instance reads skip the search.
	/// </summary>
	public static InstanceStep init = delegate(){
		GameObject gameDataObj = GameObject.FindWithTag("GameData");
		if(gameDataObj == null){
			gameDataObj = new GameObject("GameDataObject");
			gameDataObj.tag = "GameData";
			instance = gameDataObj.AddComponent<GameData>();
		}else{
			instance = gameDataObj.GetComponent<GameData>();
			if(instance == null) instance = gameDataObj.AddComponent<GameData>();
		}
		
		current = then;
		return instance;
	};
	private static InstanceStep then = delegate(){
		return instance;
	};
	private static InstanceStep current = init;
	
	public static GameData Instance
	{
		get{
			return current();
		}
	}
	
	
	public readonly string gameName = "LeftRightLeft";
	
	private double[] measureTimeRecords;
	private long[] restrictTimeRecords;
	private bool setting_sound;
	private string setting_lang;
	private Dictionary<string, string> adsPurchaseRecord;
	
	public static double[] MeasureTimeRecords{
		get{
			return Instance.measureTimeRecords;
		}set{
			Instance.measureTimeRecords = value;
		}
	}
	public static long[] RestrictTimeRecords{
		get{
			return Instance.restrictTimeRecords;
		}set{
			Instance.restrictTimeRecords = value;
		}
	}
	public static bool Setting_sound{
		get{
			return Instance.setting_sound;
		}set{
			Instance.setting_sound = value;
		}
	}
	public static string Setting_lang{
		get{
			return Instance.setting_lang;
		}set{
			Instance.setting_lang = value;
		}
	}
	public static Dictionary<string, string> AdsPurchaseRecord{
		get{
			return Instance.adsPurchaseRecord;
		}set{
			Instance.adsPurchaseRecord = value;
		}
	}
	
	public static bool ready;
	
	void Awake () {
		// Any copy other than the registered instance destroys itself before touching data.
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		
		// ready stays false from here until the save has been read.
		ready = false;
		
		// Defaults are ten zero records of each kind, sound on and "eng"; any key present in the
		// save replaces them.
		Instance.measureTimeRecords = new double[10];
		Instance.restrictTimeRecords = new long[10];
		Instance.setting_sound = true;
		Instance.setting_lang = "eng";
		Instance.adsPurchaseRecord = new Dictionary<string, string>();
		
		LoadSavedData();	//讀取存檔
		
		ready = true;
	}
	
	void Start () {
	}
	
	void Update () {}
	
	public static void Save(string fileName = "data.normetia")
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		
		data["measureTimeRecords"] = Instance.measureTimeRecords;
		data["restrictTimeRecords"] = Instance.restrictTimeRecords;
		data["setting_sound"] = Instance.setting_sound;
		data["setting_lang"] = Instance.setting_lang;
		
		data["adsPurchaseRecord"] = Instance.adsPurchaseRecord;
		
		
		byte[] gameDataByteArray_encrypted = PelraVio.Sec.encrypt(System.Text.Encoding.UTF8.GetBytes(PelraVio.JsonHandler.Serialize(data)));
		
		// The file name sits directly under persistentDataPath, and an existing file is
		// overwritten.
		System.IO.File.WriteAllBytes(Application.persistentDataPath+"/"+fileName, gameDataByteArray_encrypted);	//將JSONString儲存到路徑 : /AppFolder/fileName
	}
	
	public static void LoadSavedData(string fileName = "data.normetia")
	{
		if(System.IO.File.Exists(Application.persistentDataPath+"/"+fileName))
		{
			byte[] gameDataByteArray_encrypted = System.IO.File.ReadAllBytes(Application.persistentDataPath+"/"+fileName);
			
			// Reverses Save: decrypt, decode UTF-8, then parse the JSON into a dictionary.
			Dictionary<string, object> data = PelraVio.JsonHandler.Deserialize(System.Text.Encoding.UTF8.GetString(PelraVio.Sec.decrypt(gameDataByteArray_encrypted)));
			
			reloadGameData(data);
		}
	}
	
	public static bool isSaveExist(string fileName = "data.normetia")
	{
		return System.IO.File.Exists(Application.persistentDataPath+"/"+fileName);
	}
	
	public static void deleteSave(string fileName = "data.normetia")
	{
		if(System.IO.File.Exists(Application.persistentDataPath+"/"+fileName))
			System.IO.File.Delete(Application.persistentDataPath+"/"+fileName);
	}
	
	
	private static void reloadGameData(Dictionary<string, object> data)	//重新讀取遊戲存檔
	{
		if(data != null)
		{
			// Keys are handled one by one, so unknown keys are ignored and a null value falls back
			// to its default. Record arrays take their length from the file, and numbers pass
			// through Convert because they come back as boxed objects.
			foreach(KeyValuePair<string, object> itemData in data)
			{
				// A UnityException while reading one key is swallowed and the loop moves on; other
				// exception types are not caught here.
				try
				{
					if(itemData.Key == "measureTimeRecords")
					{
						MeasureTimeRecords = (itemData.Value == null) ? new double[10] : ((List<object>)itemData.Value).ConvertAll<double>(objectToDouble).ToArray();
					}
					else if(itemData.Key == "restrictTimeRecords")
					{
						RestrictTimeRecords = (itemData.Value == null) ? new long[10] : ((List<object>)itemData.Value).ConvertAll<long>(objectToLong).ToArray();
					}
					else if(itemData.Key == "setting_sound")
					{
						Setting_sound = (itemData.Value == null) ? true : (bool)itemData.Value;
					}
					else if(itemData.Key == "setting_lang")
					{
						Setting_lang = (itemData.Value == null) ? "eng" : (string)itemData.Value;
					}
					else if(itemData.Key == "adsPurchaseRecord")
					{
						if(itemData.Value == null) AdsPurchaseRecord = new Dictionary<string, string>();
						else
						{
							AdsPurchaseRecord = new Dictionary<string, string>();
							foreach(KeyValuePair<string, object> orderInfo in (Dictionary<string, object>)itemData.Value)
							{
								// Every value is kept as its string form, and null becomes an
								// empty string.
								AdsPurchaseRecord[orderInfo.Key] = (orderInfo.Value == null) ? string.Empty : orderInfo.Value.ToString();
							}
						}
					}
				}
				catch(UnityException)
				{
				}
			}
		}
	}
	
	public static double objectToDouble(object obj){
		return System.Convert.ToDouble(obj);
	}
	
	public static long objectToLong(object obj){
		return System.Convert.ToInt64(obj);
	}
}
