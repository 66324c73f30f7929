/// <summary>
/// Unlike the other tables, this class is itself a CSVReader. Instance constructs it once under a
/// lock and calls Load with its table name, instead of asking ConfigManager.
/// </summary>
public class endless_level_all2 : CSVReader
{
    private static volatile endless_level_all2 _instance = null;
    private static readonly object lockHelper = new object();

    public static endless_level_all2 Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = new endless_level_all2();

                    _instance.Load("endless_level_all2");
                }
            }
        }
        return _instance;
    }
}
