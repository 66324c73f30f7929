/*
 * Loads a resource with Resources.LoadAsync and waits in a coroutine. It then passes the asset,
 * cast to GameObject, to a callback. A missing or non-GameObject asset does not reset m_Prefab, so
 * the callback then gets null or the prefab from an earlier load.
 */
using UnityEngine;
using System.Collections;

namespace MIRELIX
{
    /// <summary>
    /// 资源管理类
    /// </summary>
    public class ResourcesMgr : MonoBehaviour
    {
        ResourceRequest m_request;

        bool m_Loaded;
        GameObject m_Prefab;
        ResourcesMgr.ArgCallback m_ArgCallBack;

        public ResourcesMgr()
        {
        }

        void Awake()
        {
        }

        void OnDestroy()
        {
        }

        // Use this for initialization
        void Start()
        {
        }

        public void LoadSyn(string _path, ResourcesMgr.ArgCallback _call)
        {
            //异步加载资源
            ResourceRequest _request = Resources.LoadAsync(_path);
            m_ArgCallBack = _call;
            m_Loaded = false;
            // StartCoroutine needs this component's GameObject to be active, or the check never
            // runs.
            StartCoroutine(loadCheck(_request, _call));
        }

        void LoadSucessed()
        {
            if (m_request != null && m_request.asset != null)
            {
                m_Prefab = m_request.asset as GameObject;
            }

            if (m_ArgCallBack != null)
            {
                m_ArgCallBack(m_Prefab);
            }
        }

        IEnumerator loadCheck(ResourceRequest _request, ResourcesMgr.ArgCallback _call)
        {
            // Polls once per frame until the request finishes, with no timeout.
            while (!_request.isDone)
            {
                yield return null;
            }

            if (_request != null && _request.asset != null)
            {
                m_Prefab = _request.asset as GameObject;
            }

            if (_call != null)
            {
                _call(m_Prefab);
            }
        }

        //声明加载返回回调类型
        public delegate void ArgCallback(object args);
    }
}
