/// <summary>
/// Column titles of the GunDebris table and one shared CSVReader for it, loaded on the first
/// Instance call under a double-checked lock and reused afterwards.
/// </summary>
public class GunDebris
{ 
			public	const string _ID = "ID";
			public	const string _name = "name";
			public	const string _star = "star";
			public	const string _pic = "pic";
			public	const string _total_num = "total_num";
			public	const string _price = "price";
			public	const string _compound_id = "compound_id";
			private static volatile CSVReader _instance = null;  
			
			private static readonly object lockHelper = new object(); 
			
			public static CSVReader Instance()  
			{  
				if (_instance == null) {  
					lock (lockHelper) {  
						if (_instance == null) {  
						//加载表
						_instance = ConfigManager.GetCsvData("GunDebris");
						}  
					}  
				}  
				
				return _instance;  
			} 
}
