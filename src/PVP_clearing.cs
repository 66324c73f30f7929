/// <summary>
/// Column titles of the PVP_clearing table and one shared CSVReader for it, created on the first
/// Instance call under a double-checked lock.
/// </summary>
public class PVP_clearing
{ 
			public	const string _ID = "ID";
			public	const string _Headshot = "Headshot";
			public	const string _combo = "combo";
			public	const string _life = "life";
			public	const string _atk_time = "atk_time";
			public	const string _evaluate = "evaluate";
			private static volatile CSVReader _instance = null;  
			
			private static readonly object lockHelper = new object(); 
			
			public static CSVReader Instance()  
			{  
				if (_instance == null) {  
					lock (lockHelper) {  
						if (_instance == null) {  
						//加载表
						_instance = ConfigManager.GetCsvData("PVP_clearing");
						}  
					}  
				}  
				
				return _instance;  
			} 
}
