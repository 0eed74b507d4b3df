/*
 * Loads a scene asynchronously behind a loading animation, which is the first child. Init hides
 * the animation, ShowLoading shows it and starts the load, and Update hides it again once the
 * operation has finished.
 */
using UnityEngine;
using System.Collections;

[Prefab("Loading", true)]
public class Loading : Singleton<Loading>
{
    GameObject m_AnimLoading;
    GameObject m_Bg;
    AsyncOperation m_Async;
    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Depends on the animation being the object's first child.
        m_AnimLoading = gameObject.transform.GetChild(0).gameObject;
        m_AnimLoading.SetActive(false);
    }

    public void ShowLoading(string sceneName)
    {
        m_AnimLoading.SetActive(true);
        StartCoroutine(LoadLevel(sceneName));
    }

    IEnumerator LoadLevel(string name)
    {
        m_Async = Application.LoadLevelAsync(name);
        while (!m_Async.isDone)
        {
            yield return m_Async;
        }
    }

    void Update()
    {
        if(m_Async != null && m_Async.isDone)
        {
            if(m_AnimLoading.activeSelf)
                m_AnimLoading.SetActive(false);
        }
    }
}
