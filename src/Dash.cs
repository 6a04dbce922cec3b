using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a monster at a set speed and teleports it every five seconds while showing a trail.
/// </summary>
public class Dash : MonoBehaviour
{
    [SerializeField]
    private Rigidbody2D rigid;
    [SerializeField]
    private TrailRenderer trail;
    [SerializeField] 
    private bool isDashing = true;
    [HideInInspector]
    public float speed;

    private float dashingPower = 100f;
    private float dashingTime = 0.2f;
    private float dashingCooldown = 5f;
      
 Rigidbody2D monsterbody;
    Vector2 jumpPos;

    void Start()
    {

         monsterbody = GetComponent<Rigidbody2D>();
         // The spawner sets the speed on MonsterMovement; Dash moves the body at that same speed.
         speed = GetComponent<MonsterMovement>().speed;
    }

    // Update is called once per frame

    void Update()
    {
        // Clearing the flag before starting the coroutine ensures only one cooldown runs at a
        // time.
        if(isDashing){
            isDashing = false;
            StartCoroutine(waitdash());
        }

        if(!isDashing){
            
            monsterbody.velocity = new Vector2(speed, monsterbody.velocity.y);
        }

    }

    IEnumerator dash(){

        // The jump goes from where the body stands by its local scale times 100, so a scale of
        // (1,1) moves it 100 right and 100 up.
        monsterbody.transform.position = (Vector2)transform.position + new Vector2(transform.localScale.x * dashingPower,transform.localScale.y * dashingPower);
        trail.emitting = true;

        yield return new WaitForSeconds(dashingTime);
        trail.emitting=false;

        // Setting the flag again lets Update start the next cooldown.
        isDashing = true;

    }

      IEnumerator waitdash(){
      
        yield return new WaitForSeconds(dashingCooldown);
         StartCoroutine(dash());
    }
}
