/*
 * Picks a random sprite each time the object is enabled, then moves it down at speed world units
 * per second, scaled by deltaTime.
 */
using UnityEngine;

public class Plane : MonoBehaviour
{
    public SpriteRenderer MySprite;
    public Sprite[] SprPlane;
    public float speed = 10f;

    void OnEnable()
    {
        ChangeSpritePlane();
    }

    private void Update()
    {
        transform.position += Vector3.down * speed * Time.deltaTime;
    }

    void ChangeSpritePlane()
    {
        int index = Random.Range(0, SprPlane.Length);
        MySprite.sprite = SprPlane[index];
    }
}
