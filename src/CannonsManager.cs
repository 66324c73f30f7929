/*
 * Finds the scene's SceneCannon objects under "cannons" and turns on those the current level's
 * config row lists, each loaded with that row's cannon_ID. For each enabled cannon it records a
 * stand point in a list kept sorted by index. getNextItem walks that list back and forth,
 * reversing at either end. Setting RunDir broadcasts the new direction together with m_RoleID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CannonsManager : MonoBehaviour
{

    /// <summary>
    /// One stand point. index is the sort key, and AddByTag ignores entries whose index is already
    /// present.
    /// </summary>
    public struct CoverPointEntry
    {
        public int index;
        public Vector3 targetPosition;
        public Transform targetTransform;
        public bool ShouldStop;
    }


    public int m_RoleID;
    public int RunDir
    {
        get
        {
            return this.runDir;
        }
        set
        {
            this.runDir = value;
            // Only the property broadcasts; getNextItem writes the runDir field directly, so it
            // sends nothing.
            vp_GlobalEvent<float, int>.Send(EventName.ROLEACTIONDIR, (float)this.runDir, m_RoleID);
        }
    }

    protected Animator m_animator;

    /// <summary>
    /// SceneCannon objects keyed by their tag as a string, filled once and reused across levels.
    /// </summary>
    private Hashtable m_barriers = new Hashtable();
    private List<CoverPointEntry> m_endPosList = new List<CoverPointEntry>();

    public int curIndex = 0;
    public int runDir = 1;

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public void AddSceneCannons()
    {
        GameObject cannonsobj = GameObject.Find("cannons");

        if (!cannonsobj)
        {
            return;

        }

        // Filled only on the first call. A duplicate tag makes Hashtable.Add throw
        // ArgumentException.
        if (m_barriers.Count == 0)
        {

            SceneCannon[] _points = cannonsobj.transform.GetComponentsInChildren<SceneCannon>(true);

            for (int i = 0; i < _points.Length; i++)
            {

                m_barriers.Add(_points[i].m_tag + string.Empty, _points[i]);

            }
        }

        // Each call clears the stand points and disables and unloads every cannon, so only the
        // current level's cannons end up active.
        m_endPosList.Clear();

        foreach (DictionaryEntry _barrierEntry in m_barriers)
        {
            SceneCannon _barrier = (SceneCannon)_barrierEntry.Value;

            _barrier.gameObject.SetActive(false);
            _barrier.gameObject.GetComponent<Cannon>().Loaded = false;

        }

        CSVReader sceneLevelData = GlobalLevelData.Instance.GetLevelConfigData();
        string cam = EnemyBornManager.Instance.GetLevelConfigId();
        string[] tagarr = sceneLevelData.getArrayById(cam, "cannon_points");

        // A first entry of "-1" means the level has no cannons.
        if (tagarr[0] != "-1")
        {
            for (var j = 0; j < tagarr.Length; j++)
            {

                string _tag = tagarr[j];
                // A tag with no matching cannon makes the Hashtable indexer return null, and the
                // next line throws.
                SceneCannon _scenebarrier = (SceneCannon)m_barriers[_tag];

                this.AddSceneCannon(j, _scenebarrier.transform);
                _scenebarrier.gameObject.SetActive(true);
                string cannonId = sceneLevelData.getById(cam, "cannon_ID");
                _scenebarrier.gameObject.GetComponent<Cannon>().SetNewWeapon(cannonId);
            }
        }
    }

    public virtual void AddSceneCannon(int _value, Transform _transform)
    {
        CoverPointEntry _enrty;
        _enrty.index = _value;
        // The stand point lies ahead of the cannon by three quarters of its local z scale; a z
        // scale of 4 puts it 3 units ahead. Its height is taken from the animator so it sits level
        // with the character.
        _enrty.targetPosition = _transform.position + _transform.forward * 1f * _transform.localScale.z / 4 * 3;
        _enrty.targetPosition.y = m_animator.transform.position.y;
        _enrty.ShouldStop = true;
        _enrty.targetTransform = _transform;
        this.AddByTag(_enrty);
    }

    /// <summary>
    /// Inserts before the first entry with a larger index. For example, indices 0 and 2 plus a new
    /// 1 give 0, 1, 2. An equal index is dropped.
    /// </summary>
    public void AddByTag(CoverPointEntry _value)
    {

        if (m_endPosList.Count > 0)
        {
            for (int i = 0; i < m_endPosList.Count; i++)
            {
                CoverPointEntry entry = m_endPosList[i];
                if (entry.index > _value.index)
                {
                    m_endPosList.Insert(i, _value);
                    return;
                }
                else if (m_endPosList[i].index == _value.index)//如果相同 则不添加
                {
                    return;
                }
            }
            m_endPosList.Add(_value);

        }
        else
        {
            m_endPosList.Add(_value);
        }

    }

    /// <summary>
    /// The same entry goes at both the front and the back of the list.
    /// </summary>
    public void AddEndItem(CoverPointEntry _value)
    {
        m_endPosList.Insert(0, _value);
        m_endPosList.Add(_value);
    }

    public void DeleteEndItem(int _index)
    {
        m_endPosList.RemoveAt(_index);
    }

    public void RemoveAllEndItem()
    {
        m_endPosList.RemoveRange(0, m_endPosList.Count);
    }

    public CoverPointEntry getCurItem()
    {
        return m_endPosList[curIndex];
    }

    public int GetPosListCount()
    {
        return m_endPosList.Count;
    }

    public CoverPointEntry getItemByIndex(int _index)
    {
        return m_endPosList[_index];
    }

    /// <summary>
    /// Steps one entry in the given direction and reverses at an end. With 3 entries, direction 1
    /// and index 2, the direction flips to -1 and entry 1 is returned; direction -1 at index 0
    /// flips and returns entry 1.
    /// </summary>
    public CoverPointEntry getNextItem(int _dir, int _index)
    {
        this.runDir = _dir;
        this.curIndex = _index;
        if (runDir == 1)
        {
            if (curIndex + 1 > m_endPosList.Count - 1)
            {
                runDir *= -1;
                curIndex--;
                return m_endPosList[curIndex];
            }
            else
            {
                curIndex++;
                return m_endPosList[curIndex];
            }
        }
        else
        {
            if (curIndex - 1 < 0)
            {
                runDir *= -1;
                curIndex++;
                return m_endPosList[curIndex];
            }
            else
            {
                curIndex--;
                return m_endPosList[curIndex];
            }
        }
    }
}
