using UnityEngine;

/// <summary>
/// Exposes one instance of T per type; if none exists in the scene, Instance creates a new
/// GameObject named after the type.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
                if (m_instance == null)
                {
                    GameObject singleton = new GameObject(typeof(T).Name);
                    m_instance = singleton.AddComponent<T>();
                }
            }

            return m_instance;
        }
    }

    [SerializeField] private bool dontDestroy;
    public virtual void Awake()
    {
        // The instance in the slot (Instance may have found it before it woke), or the first to
        // wake up, keeps the slot; any other destroys its whole GameObject, not just this component.
        if (m_instance == null || m_instance == this)
        {
            m_instance = this as T;

            if (dontDestroy)
            {
                // DontDestroyOnLoad only works on root objects, so the object is unparented first.
                transform.parent = null;
                DontDestroyOnLoad(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }


}
