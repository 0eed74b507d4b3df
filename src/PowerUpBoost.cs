using UnityEngine;

/// <summary>
/// Power-up object that moves up the screen and kills the enemies it overlaps.
/// </summary>
public class PowerUpBoost : MonoBehaviour
{
    //properties
    public Transform m_Transform;
    private float m_Speed = 20; 
    //end

    //Type
    public LayerMask layerRocket; //rocket layer
    public LayerMask layerRoadObstacle; // road obstacle layer
    public LayerMask LayerChopper; //chopper layer

    private void OnTriggerEnter2D (Collider2D collider) {

        //check trigger enemy
        bool isEnemy = collider.gameObject.layer == GameConfig.ENEMY_LAYER; //enemy cars

        // The masks hold one bit per layer, so the collider's layer is tested as a bit.
        bool isRocket = ((int) layerRocket & (1 << collider.gameObject.layer)) != 0;

        bool isRoadObstacle = ((int) layerRoadObstacle & (1 << collider.gameObject.layer)) != 0;

        bool isChopper = ((int)LayerChopper & (1 << collider.gameObject.layer)) != 0;

        // Colliders on these layers die only if they carry an Enemy component; any other collider
        // is ignored.
        if (isEnemy || isRocket || isRoadObstacle || isChopper) {
               
            Enemy enemy = collider.gameObject.GetComponent<Enemy> (); //get script
            if (enemy != null) {
                enemy.Die ();
            }            
        }
        //end trigger enemy
    }

    private void Update () {
        // Moves in world space by scaled time, so it stops while Time.timeScale is 0.
        m_Transform.position += new Vector3(0,Time.deltaTime * m_Speed, 0);
    }
}
