/*
 * Each frame, drives a spawned object sideways at the speed its spawner set, leaving vertical
 * velocity to the physics. speed starts at 0.
 */
using UnityEngine;

public class MonsterMovement : MonoBehaviour
{
    Rigidbody2D monsterbody;
    [HideInInspector]
    public float speed;
    

    void Start()
    {
        monsterbody = GetComponent<Rigidbody2D>();
    }


    void Update()
    {
        
        monsterbody.velocity = new Vector2(speed, monsterbody.velocity.y);
    }

   
    
}
