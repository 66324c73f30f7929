/// <summary>
/// Column titles of the ObjectConfigData table (scene, ID, name and X/Y/Z position columns) and a
/// CSVReader for it that is loaded once on first use under a lock.
/// </summary>
public class ObjectConfigData
{
	public	const string _Scene = "Scene";
	public	const string _ID = "ID";
	public	const string _Name = "Name";
	public	const string _PosX = "PosX";
	public	const string _PosY = "PosY";
	public	const string _PosZ = "PosZ";
	private static volatile CSVReader _instance = null;  
	private static readonly object lockHelper = new object(); 
	public static CSVReader Instance()  
	{  
		if (_instance == null) {  
			lock (lockHelper) {  
				if (_instance == null) {  
				//加载表
				_instance = ConfigManager.GetCsvData("ObjectConfigData");
				}  
			}  
		}  
		return _instance;  
	} 
}
