/*
 * Hides this ground piece once the PlayerMaxCoinLvl1 event fires. The handler only sets a flag;
 * every physics step after that turns off the collider and sprite, so nothing collides with it any
 * more.
 */
using UnityEngine;

public class GroundPoin : MonoBehaviour
{
     SpriteRenderer pic;
    BoxCollider2D col;
    int flag;
    

    private void Awake() {
        
        pic = GetComponent<SpriteRenderer>();
        col = GetComponent<BoxCollider2D>();
       

    }
    void CoinReciever2(){
        flag = 1; 
    }




    private void OnEnable() {
        Player.PlayerMaxCoinLvl1 += CoinReciever2;
    }

    private void OnDisable() {
    Player.PlayerMaxCoinLvl1 -= CoinReciever2;
        
    }





    private void FixedUpdate() {
        disableCol();
    }

    void disableCol(){
        if(flag == 1){
            col.enabled = false;
            pic.enabled = false;
        }
    }
}
