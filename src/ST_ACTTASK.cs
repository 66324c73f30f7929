// One task of an activity as the act data configures it: its texts, its condition (type and
// count), and for chapter tasks the chapter and level it asks for.
public struct ST_ACTTASK
{
    public string m_Name;
    public string m_Desciption;
    public EN_CDTYPE m_cdtType;
    public int m_cdtCount;
    public int m_chapter;
    public int m_chapterCount;
}
