/*
 * Loads a CSV config file on its first request and caches the parsed reader by file name for later
 * calls.
 */
using System.Collections.Generic;

///<summary>
/// 配置管理器
/// 说明：用于管理本地的所有配置文件。
///</summary>
public class ConfigManager
{
    //csv文件缓存
    static private Dictionary<string, CSVReader> csvCache = new Dictionary<string, CSVReader>();

    public static Dictionary<string, CSVReader> CsvCache { get { return csvCache; } }

	//返回csv文件数据
	public static CSVReader GetCsvData(string csvfile)
    {
        CSVReader data;
        // Only a cache miss constructs a CSVReader; later calls with the same name share that one
        // instance.
        bool exist = csvCache.TryGetValue(csvfile, out data);
        if (!exist)
        {
            data = new CSVReader(csvfile);
            csvCache.Add(csvfile, data);
        }
        return data;
    }

    public static void Clear()
    {
        // Cached readers are dropped, so the next request parses the file again.
        csvCache.Clear();
    }
}
