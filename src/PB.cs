// Command ids of the server requests that are not written as numbers at the call; the answer to a
// request comes back under the id + 1.
public enum PB : uint
{
    GETUID = 100000,
    UPLOADSTATISTICS = 100002,
    GETPLAYERSTATE = 100016,
    ADDSERVERGOODS = 100018,
    GETACTIVEINFO = 100060,
}
