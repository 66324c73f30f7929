/*
 * Builds a scene's barrier objects from a CSV table when the scene wakes. Awake first has
 * LoadConfig read every row of ObjectConfigData into ObjectConfigManager.ObjConfigs.
 * CurrentSceneConfig then copies into CurrentConfigs only the rows for the loaded scene. Each of
 * those rows is instantiated from Resources under this transform, with its IDs, position and
 * rotation. ObjectConfigManager is a lazily created singleton that holds both lists between
 * scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestructableManager : MonoBehaviour {

	public GameObject[] Prefabs = new GameObject[5];
	void Awake()
	{
		LoadConfig();
		for (int i = 0; i < ObjectConfigManager.Instance.CurrentConfigs.Count; i++) {

			// Every Name must resolve to a prefab under items/barrier/ that has a SceneObjConfig
			// component, or the lines below fail.
			GameObject newObj = Instantiate(Resources.Load("items/barrier/" + ObjectConfigManager.Instance.CurrentConfigs[i].name)) as GameObject;
			newObj.transform.SetParent(transform);
			newObj.transform.GetComponent<SceneObjConfig>().SceneObjID = ObjectConfigManager.Instance.CurrentConfigs[i].ObjID;
			newObj.transform.GetComponent<SceneObjConfig>().BuffID = ObjectConfigManager.Instance.CurrentConfigs[i].BuffID;
			newObj.transform.position = ObjectConfigManager.Instance.CurrentConfigs[i].pos;
			newObj.transform.eulerAngles = ObjectConfigManager.Instance.CurrentConfigs[i].rotation;
		}
	}

	void LoadConfig()
	{
		// Both caches are cleared before reading, so rows from an earlier scene are never counted
		// twice.
		ObjectConfigManager.Instance.ObjConfigs.Clear();
		ConfigManager.Clear();
		CSVReader csvreader = ConfigManager.GetCsvData("ObjectConfigData");
		for (int i = 0; i < csvreader.num(); i ++) {

			ObjectConfig Obj = new ObjectConfig();
			Obj.ID = csvreader.getInt(i, "ID");
			Obj.scene = csvreader.get(i, "Scene");
			Obj.ObjID = csvreader.getInt(i, "ObjID");
			Obj.BuffID = csvreader.getInt(i, "BuffID");
			Obj.name = csvreader.get(i, "Name");
			Obj.pos = new Vector3(csvreader.getFloat(i, "PosX"),csvreader.getFloat(i,"PosY"),csvreader.getFloat(i,"PosZ"));
			Obj.rotation = new Vector3(csvreader.getFloat(i, "RotaX"),csvreader.getFloat(i,"RotaY"),csvreader.getFloat(i,"RotaZ"));
			ObjectConfigManager.Instance.ObjConfigs.Add(Obj);
		}

		CurrentSceneConfig();
		
	}

	void CurrentSceneConfig()
	{
		ObjectConfigManager.Instance.CurrentConfigs.Clear();
		for (int i = 0; i < ObjectConfigManager.Instance.ObjConfigs.Count; i ++) {
			// Matches the full asset path: a loaded level "Level1" matches only the Scene value
			// "Assets/tu_scene/Level1.unity".
			if(ObjectConfigManager.Instance.ObjConfigs[i].scene == "Assets/tu_scene/" + Application.loadedLevelName + ".unity")
				ObjectConfigManager.Instance.CurrentConfigs.Add(ObjectConfigManager.Instance.ObjConfigs[i]);
		}

	}
}

public class ObjectConfig:MonoBehaviour
{
	public int ID;
	public string scene;
	public int ObjID;
	public int BuffID;
	public string name;
	public Vector3 pos;
	public Vector3 rotation;
}

/// <summary>
/// Holds the parsed rows for every scene and the filtered rows for the current scene.
/// </summary>
public class ObjectConfigManager
{
	private static ObjectConfigManager m_instance;
	private static readonly object lockHelper = new object();
	public static ObjectConfigManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				// Double-checked lock: only the first caller creates the instance, even when
				// several threads race.
				lock (lockHelper)
				{
					if (m_instance == null)
						m_instance = new ObjectConfigManager();
				}
			}
			return m_instance;
		}
	}
	public enum WindowCondition{
		IDSame, //ID相同
		NoManager, //有个物体没配置脚本
		NoConfig, //有个物体无配置表信息
		Loaded //配置已经加载过了
	}
	public List<ObjectConfig> ObjConfigs = new List<ObjectConfig>();
	public List<ObjectConfig> CurrentConfigs = new List<ObjectConfig>();
	public WindowCondition Condition;
	public string HeadLine1 = "ID#场景名称#物品ID#BuffID#物品名称#X坐标#Y坐标#Z坐标#X旋转#Y旋转#Z旋转";
	/// <summary>
	/// Column names in the same order that LoadConfig reads them.
	/// </summary>
	public string HeadLine2 = "ID#Scene#ObjID#BuffID#Name#PosX#PosY#PosZ#RotaX#RotaY#RotaZ";
}
