using System.Collections.Generic;

// Endless-mode ranking: a new best score is sent to the server ranking, and the ranking rewards
// are read from the reward table (reward_nub triples of type, ID and number).
public class RankManager
{
    private const string SCORE_KEY = "maxInfinite";
    private static RankManager m_instance = new RankManager();
    private int m_bestScore;

    public static RankManager Instance
    {
        get { return m_instance; }
    }

    public void Init()
    {
        m_bestScore = SaveManager.Instance.GetMaxScrollLevelScore(SCORE_KEY);
    }

    public void CommitScore()
    {
        int score = GlobalLevelData.Instance.GetEndLessScore();
        if (score > m_bestScore)
        {
            m_bestScore = score;
            MarchManager.Instance.UploadScore(score);
        }
    }

    public GameDefine.ObjectInfo[] GetReward(int _id)
    {
        CSVReader csv = reward.Instance();
        string id = _id.ToString();
        List<GameDefine.ObjectInfo> awards = new List<GameDefine.ObjectInfo>();
        int count = csv.getIntById(id, "reward_nub");
        for (int i = 1; i <= count; i++)
        {
            GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
            info.objectType = (GameDefine.EN_ObjectType)csv.getIntById(id, "reward_type" + i);
            info.objectId = csv.getIntById(id, "reward_ID" + i);
            info.objectNum = csv.getIntById(id, "reward_number" + i);
            awards.Add(info);
        }
        return awards.ToArray();
    }
}
