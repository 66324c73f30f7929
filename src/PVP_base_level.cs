/// <summary>
/// Column titles of the PVP_base_level table and a single CSVReader for it, loaded through
/// ConfigManager on the first Instance call and returned unchanged afterwards.
/// </summary>
public class PVP_base_level
{ 
			public	const string _ID = "ID";
			public	const string _base_level = "base_level";
			public	const string _EXP_total = "EXP_total";
			public	const string _atk_extra = "atk_extra";
			public	const string _defense_extra = "defense_extra";
			private static volatile CSVReader _instance = null;  
			
			private static readonly object lockHelper = new object(); 
			
			public static CSVReader Instance()  
			{  
				if (_instance == null) {  
					lock (lockHelper) {  
						if (_instance == null) {  
						//加载表
						_instance = ConfigManager.GetCsvData("PVP_base_level");
						}  
					}  
				}  
				
				return _instance;  
			} 
}
