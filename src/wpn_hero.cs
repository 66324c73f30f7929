using UnityEngine;

/// <summary>
/// Extends CSVReader, so the singleton is itself the table.
/// </summary>
public class wpn_hero: CSVReader
{

    private static volatile wpn_hero _instance = null;
    private static readonly object lockHelper = new object();

    public static wpn_hero Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if( _instance == null )
                {
                   _instance = new wpn_hero();
                 }
                // Unlike the tables fetched from ConfigManager, this one creates its own instance
                // and fills it with Load, passing the table name.
                _instance.Load ("wpn_hero");
            }
        }
        return _instance;
    }
}
