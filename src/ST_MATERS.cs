// One material a level-up needs: an item id and how many of it.
public struct ST_MATERS
{
    public int m_id;
    public int m_count;
}
