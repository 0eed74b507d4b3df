/*
 * A health bar that scales its fill's x to the given fraction and tints a sprite by health level,
 * with the tint hidden at full health and on enable.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
    public Transform PercentHealth;
    public SpriteRenderer SprHp;
    private float m_CurrentPercent = 1;

    Color MyColor;
    void Start() {
        MyColor = new Color();
        SprHp.color = Color.clear;
    }
    void OnEnable() {
        SprHp.color = Color.clear;
    }
    public void SetCurrentPercent(float currentPercent) {
        m_CurrentPercent = currentPercent;
        float NewX = m_CurrentPercent;
        // A NaN is drawn as an empty bar, but GetPercent still returns the raw stored value.
        if (float.IsNaN(NewX)) {
            NewX = 0;
        }

        ChangeColorHp(NewX);
        // change color of red , yellow, green bar
        Vector3 NewScale = new Vector3(NewX, PercentHealth.localScale.y, PercentHealth.localScale.z);
        PercentHealth.localScale = NewScale;
    }

    public float GetPercent() {
        return m_CurrentPercent;
    }

    void ChangeColorHp(float ValueIn) {
        // Exactly 1.0 hides the tint; 0.65 and up uses Profile.Color3, 0.25 and up Color2, and 0
        // and up Color1, so 0.5 gives Color2. A negative value leaves the colour unchanged.
        if (ValueIn == 1.0f) {
            SprHp.color = Color.clear;
        }
        else
        {
            if (ValueIn >= 0.65f)
            {
                ColorUtility.TryParseHtmlString(Profile.Color3, out MyColor);
                SprHp.color = MyColor;
            }
            else if (ValueIn >= 0.25f)
            {
                ColorUtility.TryParseHtmlString(Profile.Color2, out MyColor);
                SprHp.color = MyColor;
            }
            else if (ValueIn >= 0.0f)
            {
                ColorUtility.TryParseHtmlString(Profile.Color1, out MyColor);
                SprHp.color = MyColor;
            }
        }
    }
}
