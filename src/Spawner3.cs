/*
 * Spawns monsters and coins once Player.Playerlevel2 fires, starting a coin loop and a monster
 * loop that run until PlayerMaxCoinLvl3 sets flag to 1. Coins use the third prefab at one of four
 * points with speed 5 or -5. Monsters use the first or second prefab from the left or right edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner3 : MonoBehaviour
{
     /// <summary>
     /// flag starts at 0, but nothing spawns until LevelReciever, since Start starts no loop.
     /// </summary>
     int flag;
     int randomIndex ;
     int randomSide ;
     int randomup ;

     [SerializeField]
    private GameObject [] monsterReference;
    [SerializeField]
    private Transform leftPos;
    [SerializeField]
    private Transform rightPos;
    [SerializeField]
    private Transform RC;
    [SerializeField]
    private Transform LC;
    
    GameObject spawnedMonster;
    GameObject coinspawn;
  



    void Start()
    {

       
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
     private void OnEnable() {
        Player.PlayerMaxCoinLvl3 += CoinReciever;
        Player.Playerlevel2 += LevelReciever;
    }

    private void OnDisable() {
        Player.PlayerMaxCoinLvl3 -= CoinReciever;
        Player.Playerlevel2 -= LevelReciever;
    }

    void CoinReciever(){
        flag = 1;
    }
    /// <summary>
    /// Each call sets flag back to 0 and starts a fresh pair of loops.
    /// </summary>
    void LevelReciever(){
    

        flag = 0;
        StartCoroutine(SpawnCoins());
        StartCoroutine(SpawnMonster());
    }

IEnumerator SpawnCoins(){
        
        // The flag is checked before and after each wait, so no coin spawns after a stop.
        while(flag != 1){

        // Integer Random.Range excludes its top value, so coins come every 6 to 9 seconds and
        // monsters every 1 to 3.
        yield return new WaitForSeconds(Random.Range(6,10));
        if(flag == 1) break;

        
        randomSide = Random.Range(0,4);

        coinspawn = Instantiate(monsterReference[2]);

        if(randomSide == 0){
            coinspawn.transform.position = leftPos.position;
            coinspawn.GetComponent<MonsterMovement>().speed = 5;
        }
        else if(randomSide == 1){
            coinspawn.transform.position = rightPos.position;
             coinspawn.GetComponent<MonsterMovement>().speed = -5;
        }
        
        else if(randomSide == 2){
            coinspawn.transform.position = LC.position;
            coinspawn.GetComponent<MonsterMovement>().speed = 5;
        }
        else if(randomSide == 3){
            coinspawn.transform.position = RC.position;
            coinspawn.GetComponent<MonsterMovement>().speed = -5;
        }

        }
        

    }

     IEnumerator SpawnMonster(){
        
        while(flag != 1){

        yield return new WaitForSeconds(Random.Range(1,4));
        if(flag == 1) break;

        // Index 0 or 1 picks the monster prefab, and side 0 or 1 picks the edge. A right-edge
        // monster gets speed -4 to -9 and a flipped sprite.
        randomIndex = Random.Range(0,2);
        randomSide = Random.Range(0,2);

        spawnedMonster = Instantiate(monsterReference[randomIndex]);

        if(randomSide == 0){
            spawnedMonster.transform.position = leftPos.position;
            spawnedMonster.GetComponent<MonsterMovement>().speed = Random.Range(4,10);
        }
        else if(randomSide == 1){
            spawnedMonster.transform.position = rightPos.position;
            spawnedMonster.GetComponent<MonsterMovement>().speed = -Random.Range(4,10);
            spawnedMonster.GetComponent<SpriteRenderer>().flipX = true;
        }
        

        }

    }
}
