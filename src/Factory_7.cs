/// <summary>
/// Column titles of the Factory_7 table and a single CSVReader for it, loaded through ConfigManager
/// on the first Instance call under a double-checked lock.
/// </summary>
public class Factory_7
{ 
			public	const string _ID = "ID";
			public	const string _wave = "wave";
			public	const string _enemy_number = "enemy_number";
			public	const string _spawn_delay = "spawn_delay";
			public	const string _spawn_pos = "spawn_pos";
			public	const string _attack_pos = "attack_pos";
			public	const string _enemy_ID = "enemy_ID";
			/// <summary>
			/// Marked volatile so the unlocked null check in Instance sees the assigned reader.
			/// </summary>
			private static volatile CSVReader _instance = null;  
			
			private static readonly object lockHelper = new object(); 
			
			public static CSVReader Instance()  
			{  
				if (_instance == null) {  
					lock (lockHelper) {  
						if (_instance == null) {  
						//加载表
						_instance = ConfigManager.GetCsvData("Factory_7");
						}  
					}  
				}  
				
				return _instance;  
			} 
}
