/*
 * Spawns monsters and coins from Start with two independent loops, each waiting a random number of
 * whole seconds between spawns. Monsters enter from the left or right edge point, and coins from
 * one of four points. Each spawn gets a horizontal speed on its MonsterMovement. The
 * PlayerMaxCoinLvl1 event sets flag to 1, which ends both loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterSpawner : MonoBehaviour
{
    /// <summary>
    /// The loops run only while flag is not 1. Because flag is serialized, a value of 1 set in the
    /// inspector keeps them from ever spawning.
    /// </summary>
    [SerializeField]
    int flag;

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
  
     int randomIndex;
     int randomSide;


     void CoinReciever(){
        flag = 1;
    }



     private void OnEnable() {
        Player.PlayerMaxCoinLvl1 += CoinReciever;
    }

    private void OnDisable() {
    Player.PlayerMaxCoinLvl1 -= CoinReciever;
        
    }





    void Start()
    {
        

        StartCoroutine(SpawnMonsters());
       
        StartCoroutine(SpawnCoins());
       
        

        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   
    
    private void FixedUpdate() {
       
    }

    IEnumerator SpawnMonsters(){
        
        // The flag is checked before and after each wait, so nothing spawns after a stop.
        while(flag != 1){

        // Random.Range on ints excludes the top value, so the wait is 1 to 4 whole seconds.
        yield return new WaitForSeconds(Random.Range(1,5));
        if(flag == 1) break;

        // Picks one of the first three prefabs and one of two sides. monsterReference needs at
        // least four entries, the fourth being the coin.
        randomIndex = Random.Range(0,3);
        randomSide = Random.Range(0,2);

        spawnedMonster = Instantiate(monsterReference[randomIndex]);

        if(randomSide == 0){
            spawnedMonster.transform.position = leftPos.position;
            spawnedMonster.GetComponent<MonsterMovement>().speed = Random.Range(4,10);
        }
        else if(randomSide != 0){
            spawnedMonster.transform.position = rightPos.position;
            // Right-side monsters move left at -4 to -9 and are mirrored with an x scale of -1.
            spawnedMonster.GetComponent<MonsterMovement>().speed = -Random.Range(4,10);
            spawnedMonster.transform.localScale = new Vector3(-1f,1f,1f);
        }
        

        }

    }
    IEnumerator SpawnCoins(){

        while(flag != 1){

        yield return new WaitForSeconds(Random.Range(5,10));
        if(flag == 1) break;

        
        // Four spawn points: 0 is the left edge, 1 the right edge, 2 LC and 3 RC. Sides 1 and 3
        // move left at speed 5.
        randomSide = Random.Range(0,4);

        coinspawn = Instantiate(monsterReference[3]);

        if(randomSide == 0){
            coinspawn.transform.position = leftPos.position;
            coinspawn.GetComponent<MonsterMovement>().speed = 5;
        }
        else if(randomSide == 1){
            coinspawn.transform.position = rightPos.position;
            coinspawn.GetComponent<MonsterMovement>().speed = -5;
        }
        
        else if(randomSide == 2 ){
            coinspawn.transform.position = LC.position;
            coinspawn.GetComponent<MonsterMovement>().speed = 5;
        }
        else if(randomSide == 3){
            coinspawn.transform.position = RC.position;
            coinspawn.GetComponent<MonsterMovement>().speed = -5;
        }

        }
        

    }

    
    
}
