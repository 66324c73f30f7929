using UnityEngine;

/// <summary>
/// Inherits CSVReader, so the singleton instance holds the wpn_rising table's data itself. That
/// data is loaded by calling Load with the table name, rather than fetched from ConfigManager.
/// </summary>
public class wpn_rising: CSVReader
{

    private static volatile wpn_rising _instance = null;
    private static readonly object lockHelper = new object();

    public static wpn_rising Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if( _instance == null )
                {
                   _instance = new wpn_rising();
                 }
                // Runs inside the lock right after the instance is created.
                _instance.Load ("wpn_rising");
            }
        }
        return _instance;
    }
}
