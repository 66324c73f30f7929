using UnityEngine;

/// <summary>
/// Scores an endless battle: each kill is worth the current stage's level_point in endless_point
/// (twice that for a headshot, five times for a boss) times the combo, the kills made less than
/// COMBO_TIME apart.
/// </summary>
public class EndlessCalculation
{
    private const float COMBO_TIME = 3f;

    private static EndlessCalculation m_instance;

    private int m_totalScore;
    private int m_headCount;
    private int m_comboMax;
    private int m_combo;
    private float m_lastKillTime;

    public static EndlessCalculation Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EndlessCalculation();
            }
            return m_instance;
        }
    }

    private EndlessCalculation()
    {
        vp_GlobalEvent<int>.Register(EventName.SETSCORE, SetScore);
        vp_GlobalEvent<EnemyModel, int>.Register(EventName.ENEMYDEAD_SHOW, EnemyDead);
    }

    public int TotalScore
    {
        get { return m_totalScore; }
    }

    public int HeadCount
    {
        get { return m_headCount; }
    }

    public int ComboMax
    {
        get { return m_comboMax; }
    }

    // Called when an endless battle starts, so the kills of the battle are counted from here.
    public void Begin()
    {
        SetScore(0);
    }

    // Restarts the count from this score with no headshots or combo.
    private void SetScore(int _score)
    {
        m_totalScore = _score;
        m_headCount = 0;
        m_comboMax = 0;
        m_combo = 0;
    }

    private void EnemyDead(EnemyModel _enemy, int _head)
    {
        if (GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_Infinite)
        {
            return;
        }
        m_combo = Time.time - m_lastKillTime < COMBO_TIME ? m_combo + 1 : 1;
        m_lastKillTime = Time.time;
        m_comboMax = Mathf.Max(m_comboMax, m_combo);
        // Stages past the table's last row are worth what its last row says.
        CSVReader points = endless_point.Instance();
        int row = Mathf.Min((int)GlobalLevelData.Instance.GetScrollLevelCount(), points.num() - 1);
        int score = points.getInt(row, "level_point") * m_combo;
        if (_enemy.IsBoss())
        {
            score *= 5;
        }
        else if (_head == 1)
        {
            m_headCount++;
            score *= 2;
        }
        // The board adds this score to TotalScore itself, so it is shown before being counted.
        vp_GlobalEvent<EnemyModel, int, int>.Send(EventName.SCORE_SHOW, _enemy, _head, score);
        m_totalScore += score;
    }
}
