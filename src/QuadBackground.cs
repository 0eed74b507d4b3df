/*
 * Scrolls the road background. On enable it takes the current road's material and fits the camera
 * to the quad's width, then each frame shifts the texture offset by BattleManager's speed.
 */
using UnityEngine;


public class QuadBackground : MonoBehaviour
{

    private float m_Offset;
    private Material m_Material;

    public static QuadBackground Instance;

    public static QuadBackground GetInstance{
        get{ return Instance; }
    }

    void Awake ()
    {
        Instance = this;
    }

    void OnEnable ()
    {
        //check quad look
        GetComponent<Renderer> ().sharedMaterial = BattleManager.Instance.resources.GetMaterialRoadByType (BattleManager.Instance.CurrentRoadColor);
        // Reading .material gives this renderer its own copy, so scrolling leaves the shared
        // material alone.
        m_Material = GetComponent<Renderer> ().material;
        m_Offset = 0f;
        //end
        ResizeCamera ();
    }

    private void ResizeCamera ()
    {
        Vector3 quadSize = GetComponent<Renderer> ().bounds.size;
        float quadWidth = quadSize.x;
        float cameraSize = quadWidth / Camera.main.aspect;
        Camera.main.orthographicSize = cameraSize / 2f;
    }

    public void BackgroundMove ()
    {
        m_Offset += Time.deltaTime * BattleManager.Instance.BackgroundSpeedPlus;
        // Wrapping keeps the offset between 0 and 1 without a visible jump: 0.95 plus 0.1 gives
        // 1.05, which is stored as 0.05.
        if (m_Offset > 1) {
            m_Offset--;
        }
        m_Material.mainTextureOffset = new Vector2 (0, m_Offset);
    }

    void Update ()
    {
        BackgroundMove ();
    }

    public float GetSpeed ()
    {
        return m_Offset;
    }
}
