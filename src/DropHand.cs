using UnityEngine;

/// <summary>
/// What an enemy drops when the player kills it (NOTIFY_DROP): one weighted pick of the ten slots
/// of its drop table row (a slot whose id is -1 drops nothing), and while the collection activity
/// is open one of its tickets. Gold shows over the body; an item gets its pickup label.
/// </summary>
public class DropHand : MonoBehaviour
{
    private const int SLOTS = 10;
    // The ticket item the collection activity counts.
    private const int TICKET_ITEM = 7001;

    private EnemyModel m_model;

    void Awake()
    {
        m_model = GetComponent<EnemyModel>();
        vp_TargetEvent<int, DamageInfo>.Register(m_model, EventName.NOTIFY_DROP, Drop);
    }

    void OnDestroy()
    {
        vp_TargetEvent<int, DamageInfo>.Unregister(m_model, EventName.NOTIFY_DROP, Drop);
    }

    void Drop(int _iscrit, DamageInfo _damage)
    {
        string row = enemy.Instance().getById(m_model.enemy_ID, "drop_ID");
        CSVReader table = drop.Instance();
        int total = 0;
        for (int i = 1; i <= SLOTS; i++)
        {
            total += Mathf.Max(0, table.getIntById(row, "drop_weight" + i));
        }
        int roll = Random.Range(0, total);
        for (int i = 1; i <= SLOTS && total > 0; i++)
        {
            int weight = Mathf.Max(0, table.getIntById(row, "drop_weight" + i));
            if (roll < weight)
            {
                Give(table.getIntById(row, "drop_ID" + i), table.getIntById(row, "drop_nub" + i));
                break;
            }
            roll -= weight;
        }
        if (GlobalData.m_collectionActivityIsOpen)
        {
            DropItemDataManger.Instance.AddDropRealItemNumByType(TICKET_ITEM, 1);
            vp_TargetEvent<int>.Send(gameObject, EventName.COLLECTITEMEFFECTCREATE, 1, vp_TargetEventOptions.DontRequireReceiver);
        }
    }

    void Give(int _id, int _num)
    {
        if (_id <= 0 || _num <= 0)
        {
            return;
        }
        DropItemDataManger.Instance.AddDropRealItemNumByType(_id, _num);
        if (_id == DropItemDataManger.GOLD_ID)
        {
            vp_TargetEvent<int>.Send(gameObject, EventName.GOLDEFFECTCREATE, _num, vp_TargetEventOptions.DontRequireReceiver);
            return;
        }
        DropItem item = new DropItem();
        item.itemId = _id;
        item.itemCount = _num;
        vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, item);
    }
}
