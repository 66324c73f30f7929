using System.Collections.Generic;

// Buttons the guide keeps hidden until their level: a guide row's unlock_UI names the button and
// its level column the adventure level that must be unlocked first.
public class ButtonUnblock
{
    private static ButtonUnblock m_instance;
    private Dictionary<string, int> m_unlockLevel = new Dictionary<string, int>();

    public static ButtonUnblock Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ButtonUnblock();
        }
        return m_instance;
    }

    public void init()
    {
        m_unlockLevel.Clear();
        CSVReader csv = guide.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            string button = csv.get(i, "unlock_UI");
            if (!string.IsNullOrEmpty(button) && button != "-1")
            {
                m_unlockLevel[button] = csv.getInt(i, "level");
            }
        }
    }

    public bool GetIsShow(string button)
    {
        int level;
        if (!FunctionSwitch.m_isGuide || !m_unlockLevel.TryGetValue(button, out level))
        {
            return true;
        }
        return SaveManager.Instance.ModeGroup[(int)ModeType.e_Normal].GetUnlockLevel() >= level;
    }
}
