/*
 * Moves the camera after each frame's movement. It always copies the player's x, but it drops to
 * 2.6 above the player only once the player falls below a floor height, PHeight. Player's level
 * events reset that floor.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform player;
    private Vector3 tempPos;

    [SerializeField]
    private float minX, maxX;

    [SerializeField]
    private float minY;
    private float PHeight;

    void heightReciever(){
        PHeight = player.position.y - 4.5f;
        Debug.Log(PHeight);
    }
    private void OnEnable() {
        Player.Playerlevel1 += heightReciever;
        Player.Playerlevel2 += heightReciever;
    }
    private void OnDisable() {
    Player.Playerlevel1 -= heightReciever;
    Player.Playerlevel2 -= heightReciever;
        
    }
    private void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
        PHeight = player.position.y - 5;
     
        
    }

    private void LateUpdate()
    {
        if (!player)
            return;

        tempPos = transform.position;
        tempPos.x = player.position.x;


        // Example: the player starts at y 0, so PHeight is -5. At y -6 the camera goes to -3.4;
        // while the player stays above -5, the camera's y stays where it is.
        if (player.position.y < PHeight)
        {
            tempPos.y = player.position.y + 2.6f;
        }

        transform.position = tempPos;
      
    }
}
