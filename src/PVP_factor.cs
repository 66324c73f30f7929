/// <summary>
/// Column titles of the PVP_factor table and a shared CSVReader for it. The constants must match
/// the header spellings exactly, including demage and connon, or lookups return "-1".
/// </summary>
public class PVP_factor
{ 
			public	const string _id = "id";
			public	const string _player_ce = "player_ce";
			public	const string _enemy_item_demage = "enemy_item_demage";
			public	const string _enemy_atk_demage = "enemy_atk_demage";
			public	const string _enemy_sniper_demage = "enemy_sniper_demage";
			public	const string _enemy_connon_demage = "enemy_connon_demage";
			public	const string _enemy_defense = "enemy_defense";
			public	const string _enemy_hp = "enemy_hp";
			public	const string _enemy_connon_hp = "enemy_connon_hp";
			public	const string _enemy_fort_hp = "enemy_fort_hp";
			private static volatile CSVReader _instance = null;  
			
			private static readonly object lockHelper = new object(); 
			
			/// <summary>
			/// Loads the table on the first call under a double-checked lock and returns the same
			/// reader afterwards.
			/// </summary>
			public static CSVReader Instance()  
			{  
				if (_instance == null) {  
					lock (lockHelper) {  
						if (_instance == null) {  
						//加载表
						_instance = ConfigManager.GetCsvData("PVP_factor");
						}  
					}  
				}  
				
				return _instance;  
			} 
}
