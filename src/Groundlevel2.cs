/*
 * Hides this ground piece by turning off its collider and sprite on each physics step once flag is
 * 1. That happens only on the second PlayerMaxCoinLvl2 event.
 */
using UnityEngine;

public class Groundlevel2 : MonoBehaviour
{
    SpriteRenderer pic;
    BoxCollider2D col;
    int flag;
    int level = 1;

    private void Awake() {
        
        pic = GetComponent<SpriteRenderer>();
        col = GetComponent<BoxCollider2D>();
       

    }
    void CoinReciever2(){
        // The first event just moves level from 1 to 2. The second sets flag, and later events set
        // it again with no change.
        if(level == 1){
            level+=1;
            return;
        }
        if (level == 2){
          flag =  1; 
          return; 
        }

       
    }




    private void OnEnable() {
        Player.PlayerMaxCoinLvl2 += CoinReciever2;
    }

    private void OnDisable() {
    Player.PlayerMaxCoinLvl2 -= CoinReciever2;
        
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
