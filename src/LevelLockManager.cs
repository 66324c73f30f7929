// Features that open as the adventure goes on: a level_lock row's alwaysCondition1 is the
// adventure level that must be open first.
public class LevelLockManager
{
    public const int btnId_index11 = 11;
    private static LevelLockManager m_instance = new LevelLockManager();

    public static LevelLockManager Instance()
    {
        return m_instance;
    }

    public bool GetInterfaceIsLock(int btnId)
    {
        return SaveManager.Instance.GetMaxLevel() < level_lock.Instance().getIntById(btnId.ToString(), "alwaysCondition1");
    }
}
