using UnityEngine;

/// <summary>
/// Base for manager components that exist once. Instance returns the live one; when there is none
/// it builds the prefab named by the class's [Prefab] attribute, or a new object with the class
/// added, and keeps it across scene loads when the attribute says persistent.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }
            if (m_Instance == null)
            {
                PrefabAttribute attribute = (PrefabAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
                GameObject prefab = attribute == null ? null : Resources.Load(attribute.Name) as GameObject;
                GameObject obj;
                if (prefab != null)
                {
                    obj = Instantiate(prefab);
                    obj.name = attribute.Name;
                    obj.SetActive(true);
                }
                else
                {
                    obj = new GameObject(typeof(T).Name);
                    obj.AddComponent<T>();
                }
                m_Instance = obj.GetComponent<T>();
                if (attribute != null && attribute.Persistent)
                {
                    DontDestroyOnLoad(obj);
                }
            }
            return m_Instance;
        }
    }
}
