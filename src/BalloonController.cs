/*
 * Spawns rising balloons from table data in one game mode. Awake copies each row of the ballon
 * table into a BalloonData slot indexed by ballonType. Start, only in E_Golden5 mode, launches
 * three coroutines. Each coroutine waits a random interval, spawns, then starts itself again,
 * which gives an endless spawn loop per type. Each spawn sets rise speed and top height on
 * Balloon, and gold, score and the cat/dog flag on BallonDamage.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One table row: min/max ranges for spawn interval, batch count and speed, plus gold, score, spawn
/// width and the height at which a balloon is removed.
/// </summary>
public class BalloonData
{
    public float timeDelta_min;
    public float timeDelta_max;
    public int balloonNum_min;
    public int balloonNum_max;
    public float ballonSpeed_min;
    public float ballonSpeed_max;
    public int ballon_gold;
    public int ballon_score;
    public int width;
    public int height;
    
}

public class BalloonController : MonoBehaviour 
{
    /// <summary>
    /// Three slots, read through (int)ballonType.Normal, Cat and Dog.
    /// </summary>
    private BalloonData[] m_ballon = new BalloonData[3];

    void Awake()
    {
        for(int i =0; i< ballon.Instance().num();i++)
        {
            m_ballon[i] = new BalloonData();
            m_ballon[i].timeDelta_min = ballon.Instance().getFloat(i, "timeDelta_min");
            m_ballon[i].timeDelta_max = ballon.Instance().getFloat(i, "timeDelta_max");
            m_ballon[i].balloonNum_min = ballon.Instance().getInt(i, "balloonNum_min");
            m_ballon[i].balloonNum_max = ballon.Instance().getInt(i, "balloonNum_max");
            m_ballon[i].ballonSpeed_min = ballon.Instance().getFloat(i, "ballonSpeed_min");
            m_ballon[i].ballonSpeed_max = ballon.Instance().getFloat(i, "ballonSpeed_max");
            m_ballon[i].ballon_gold = ballon.Instance().getInt(i, "ballon_gold");
            m_ballon[i].ballon_score = ballon.Instance().getInt(i, "ballon_score");
            m_ballon[i].width = ballon.Instance().getInt(i, "width");
            // The table column is named high but fills height, which Balloon uses as its removal
            // height.
            m_ballon[i].height = ballon.Instance().getInt(i, "high");
        }
    }

	// Use this for initialization
	void Start () 
    {
        // In any other mode the coroutines never start and nothing spawns.
        if (GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_Golden5)
        {
            return;
        }

        StartCoroutine(InstantiateBallon());
        StartCoroutine(InstantiateCatBallon());
        StartCoroutine(InstantiateDogBallon());
	}

    /// <summary>
    /// 普通气球
    /// </summary>
    /// <returns></returns>
    IEnumerator InstantiateBallon()
    {
        // Float Random.Range includes both ends, so the wait lies in [timeDelta_min,
        // timeDelta_max].
        yield return new WaitForSeconds(Random.Range(m_ballon[(int)ballonType.Normal].timeDelta_min, m_ballon[(int)ballonType.Normal].timeDelta_max));
        // Int Random.Range excludes the max: with 2 and 5 a batch has 2 to 4 balloons.
        int num = Random.Range(m_ballon[(int)ballonType.Normal].balloonNum_min, m_ballon[(int)ballonType.Normal].balloonNum_max);
        for (int i = 0; i < num; i++)
        {
            // width / 2 is integer division, so width 5 spreads x over ±2 around this object. y is
            // fixed at -4 and z lies between z-2 and z-1.
            Vector3 pos = new Vector3(Random.Range(this.transform.position.x - m_ballon[(int)ballonType.Normal].width / 2, this.transform.position.x + m_ballon[(int)ballonType.Normal].width / 2), -4,
                Random.Range(this.transform.position.z - 2, this.transform.position.z - 1));
            GameObject ball = ResoucesLoading.Instance.Instantiate(ResoucesLoading.NORMAL_BALLON, pos, Quaternion.identity);
            ball.GetComponent<Balloon>().Initialize(Random.Range(m_ballon[(int)ballonType.Normal].ballonSpeed_min, m_ballon[(int)ballonType.Normal].ballonSpeed_max), m_ballon[(int)ballonType.Normal].height);
            ball.renderer.material.color = RandomColor();
            // Int range from gold-3 to gold+3: ballon_gold 10 gives 7 to 13. Normal balloons carry
            // no score and no cat/dog flag.
            ball.GetComponent<BallonDamage>().SetData( Random.Range(m_ballon[(int)ballonType.Normal].ballon_gold - 3, m_ballon[(int)ballonType.Normal].ballon_gold + 4), 0, false);
        }
        // Starting a fresh coroutine keeps the cycle going after this one ends. The chain runs
        // until Unity stops this MonoBehaviour's coroutines.
        StartCoroutine(InstantiateBallon());
    }

    /// <summary>
    /// 猫气球
    /// </summary>
    /// <returns></returns>
    IEnumerator InstantiateCatBallon()
    {
        yield return new WaitForSeconds(Random.Range(m_ballon[(int)ballonType.Cat].timeDelta_min, m_ballon[(int)ballonType.Cat].timeDelta_max));
        Vector3 pos = new Vector3(Random.Range(this.transform.position.x - m_ballon[(int)ballonType.Cat].width / 2, this.transform.position.x + m_ballon[(int)ballonType.Cat].width / 2), -4,
               Random.Range(this.transform.position.z - 2, this.transform.position.z - 1));
        GameObject ball = ResoucesLoading.Instance.Instantiate(ResoucesLoading.CAT_BALLON, pos, Quaternion.identity);
        ball.GetComponent<Balloon>().Initialize(Random.Range(m_ballon[(int)ballonType.Cat].ballonSpeed_min, m_ballon[(int)ballonType.Cat].ballonSpeed_max), m_ballon[(int)ballonType.Cat].height);
        // Cat balloons spawn singly, carry the table score and set the cat/dog flag, so
        // BallonDamage adds the explosion and score events.
        ball.GetComponent<BallonDamage>().SetData(Random.Range(m_ballon[(int)ballonType.Cat].ballon_gold - 3, m_ballon[(int)ballonType.Cat].ballon_gold + 4), m_ballon[(int)ballonType.Cat].ballon_score,true);
        StartCoroutine(InstantiateCatBallon());
    }

    /// <summary>
    /// 狗气球
    /// </summary>
    /// <returns></returns>
    IEnumerator InstantiateDogBallon()
    {
        yield return new WaitForSeconds(Random.Range(m_ballon[(int)ballonType.Dog].timeDelta_min, m_ballon[(int)ballonType.Dog].timeDelta_max));
        Vector3 pos = new Vector3(Random.Range(this.transform.position.x - m_ballon[(int)ballonType.Dog].width / 2, this.transform.position.x + m_ballon[(int)ballonType.Dog].width / 2), -4,
              Random.Range(this.transform.position.z - 2, this.transform.position.z - 1));
        GameObject ball = ResoucesLoading.Instance.Instantiate(ResoucesLoading.DOG_BALLON, pos, Quaternion.identity);
        ball.GetComponent<Balloon>().Initialize(Random.Range(m_ballon[(int)ballonType.Dog].ballonSpeed_min, m_ballon[(int)ballonType.Dog].ballonSpeed_max), m_ballon[(int)ballonType.Dog].height);
        // Same as the cat path but with the Dog row and prefab.
        ball.GetComponent<BallonDamage>().SetData(Random.Range(m_ballon[(int)ballonType.Dog].ballon_gold - 3, m_ballon[(int)ballonType.Dog].ballon_gold + 4), m_ballon[(int)ballonType.Dog].ballon_score,true);
        StartCoroutine(InstantiateDogBallon());
    }
    
    /// <summary>
    /// 随机气球颜色(普通气球)
    /// </summary>
    /// <returns></returns>
    Color RandomColor()
    {
        Color color = Color.white;
        // Int range 1 to 5 and every value has a case, so each color has equal chance and the
        // final return is only a fallback.
        int index = Random.Range(1, 6);
        switch(index)
        {
            case 1:return color = Color.red;
            case 2:return color = Color.green;
            case 3:return color = Color.blue;
            case 4:return color = Color.yellow;
            case 5:return color = Color.white;
        }
        return color;
    }

}
