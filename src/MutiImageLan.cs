/// <summary>
/// Column titles of the MutiImageLan table, with a Chinese and an English column, and a CSVReader
/// for it that is loaded once on first use.
/// </summary>
public class MutiImageLan
{ 
			public	const string _ID = "ID";
			public	const string _Chinese = "Chinese";
			public	const string _English = "English";
			private static volatile CSVReader _instance = null;  
			
			private static readonly object lockHelper = new object(); 
			
			public static CSVReader Instance()  
			{  
				if (_instance == null) {  
					lock (lockHelper) {  
						if (_instance == null) {  
						//加载表
						_instance = ConfigManager.GetCsvData("MutiImageLan");
						}  
					}  
				}  
				
				return _instance;  
			} 
}
