/*
 * Waits idle until Player.Playerlevel1, then starts a monster loop and a coin loop.
 * PlayerMaxCoinLvl2 sets flag to 1, which stops both loops and makes FixedUpdate clear leftover
 * Enemy and Coins objects. Deleteflag sets des to 1, which also stops the loops, and resets flag
 * to 0, which ends the clearing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spawner2 : MonoBehaviour
{
    [SerializeField]
    int flag;
    /// <summary>
    /// des is never set back to 0 here, so once Deleteflag has fired, a later LevelReciever starts
    /// loops that end at once.
    /// </summary>
    [SerializeField]
    int des;

    [SerializeField]
    private GameObject[] monsterReference;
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

   void flagdis(){
        des = 1;
        flag = 0;
    }






    void LevelReciever(){
        flag = 0;
        StartCoroutine(SpawnMonsters());
        StartCoroutine(SpawnCoins());
    }

    void CoinReciever(){
        flag = 1;
    }






     private void OnEnable() {
        Player.PlayerMaxCoinLvl2 += CoinReciever;
        Player.Playerlevel1 += LevelReciever;
        Player.Deleteflag += flagdis;
    }

    private void OnDisable() {
    Player.PlayerMaxCoinLvl2 -= CoinReciever;
        Player.Playerlevel1 -= LevelReciever;
        Player.Deleteflag -= flagdis;
    }

    // Start is called before the first frame update
    void Start()
    {

         
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
    private void FixedUpdate() {
       
        // delete removes only one Enemy and one Coins object per call, so while flag stays 1 the
        // leftovers are cleared one pair per physics step.
        if(flag == 1){
            delete();
        }
    }

    IEnumerator SpawnMonsters(){
        
        // The condition is checked before and after each wait, so no monster spawns after a stop.
        while(flag != 1 && des !=1){

            yield return new WaitForSeconds(Random.Range(1,3));
            if(flag == 1 || des == 1) break;

        // Monster prefabs are indices 1 to 5 of monsterReference, with index 0 being the coin, so
        // the array needs at least six entries.
        randomIndex = Random.Range(1,6);
        randomSide = Random.Range(0,4);

        spawnedMonster = Instantiate(monsterReference[randomIndex]);

        // Sides 1 and 3 start on the right and move left with a negative speed, and their sprites
        // are flipped on x.
        if(randomSide == 0){
            spawnedMonster.transform.position = leftPos.position;
            spawnedMonster.GetComponent<MonsterMovement>().speed = Random.Range(4,10);
        }
        else if(randomSide == 1){
            spawnedMonster.transform.position = rightPos.position;
            spawnedMonster.GetComponent<MonsterMovement>().speed = -Random.Range(4,10);
            spawnedMonster.GetComponent<SpriteRenderer>().flipX = true;
        }
        else if(randomSide == 2){
            spawnedMonster.transform.position = LC.position;
            spawnedMonster.GetComponent<MonsterMovement>().speed = Random.Range(4,10);
        }
        else if(randomSide == 3){
            spawnedMonster.transform.position = RC.position;
            spawnedMonster.GetComponent<MonsterMovement>().speed = -Random.Range(4,10);
            spawnedMonster.GetComponent<SpriteRenderer>().flipX = true;
        }

        }

    }
    IEnumerator SpawnCoins(){

        while(flag != 1 && des !=1){

             
            yield return new WaitForSeconds(Random.Range(5,10));
            if(flag == 1 || des == 1) break;

        // randomIndex is 3 or 4 and only chooses the pair of points: 3 gives the left or right
        // edge, and 4 gives LC or RC. For example, 4 with side 1 spawns at RC moving at -5 with a
        // flipped sprite, while a right-edge coin is not flipped.
        randomIndex = Random.Range(3,5);
        randomSide = Random.Range(0,2);

        coinspawn = Instantiate(monsterReference[0]);

        if(randomSide == 0 && randomIndex != 4){
            coinspawn.transform.position = leftPos.position;
            coinspawn.GetComponent<MonsterMovement>().speed = 5;
        }
        else if(randomSide == 1 && randomIndex != 4){
            coinspawn.transform.position = rightPos.position;
            coinspawn.GetComponent<MonsterMovement>().speed = -5;
        }
        
        else if(randomSide == 0 ){
            coinspawn.transform.position = LC.position;
            coinspawn.GetComponent<MonsterMovement>().speed = 5;
        }
        else if(randomSide == 1){
            coinspawn.transform.position = RC.position;
            coinspawn.GetComponent<MonsterMovement>().speed = -5;
            coinspawn.GetComponent<SpriteRenderer>().flipX = true;
        }


        }
        

    }

    void delete(){
        if(flag == 1){
            // FindWithTag returns one matching active object, or null when none is left.
            Destroy(GameObject.FindWithTag("Enemy")); 
             Destroy(GameObject.FindWithTag("Coins"));
        }
        
        
    }
}
