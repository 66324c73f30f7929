/// <summary>
/// Column titles of the PVP_energy_promote table and a shared CSVReader for it; note that its first
/// title is energy_id, not ID.
/// </summary>
public class PVP_energy_promote
{ 
			public	const string _energy_id = "energy_id";
			public	const string _energy_type = "energy_type";
			public	const string _energy_level = "energy_level";
			public	const string _cost_type = "cost_type";
			public	const string _cost_id = "cost_id";
			public	const string _cost_number = "cost_number";
			public	const string _promote_type = "promote_type";
			public	const string _promote_number = "promote_number";
			public	const string _describe = "describe";
			private static volatile CSVReader _instance = null;  
			
			private static readonly object lockHelper = new object(); 
			
			/// <summary>
			/// Loads the table once under a double-checked lock; a null result is not kept, so the
			/// next call tries again.
			/// </summary>
			public static CSVReader Instance()  
			{  
				if (_instance == null) {  
					lock (lockHelper) {  
						if (_instance == null) {  
						//加载表
						_instance = ConfigManager.GetCsvData("PVP_energy_promote");
						}  
					}  
				}  
				
				return _instance;  
			} 
}
