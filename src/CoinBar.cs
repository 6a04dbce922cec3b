/*
 * Shows coin progress on a slider. Each PlayerCoinInfo event adds one, and each
 * PlayercoinsetMaxLvl2 event empties the slider and moves to the next goal.
 */
using UnityEngine;
using UnityEngine.UI; 


public class CoinBar : MonoBehaviour
{
    public Slider slider;
    int flag = 1;
    private void Start()
    {
        slider.maxValue = 5;
        slider.value = 0;
    }
    void CoinReciever(){
    
        slider.value+=1;
        
    }
    void CoinMaxSet(){
        
        // flag walks the goals 5, 7, 9 and 5 in turn. From the fourth event on, flag is 4 and
        // nothing changes.
        if(flag == 1){
            slider.maxValue = 7;
            slider.value = 0;
            flag++;
            return;
        }
        if(flag == 2){
            slider.maxValue = 9;
            slider.value = 0;
            flag++;
            return;
        }
        if(flag == 3){
            slider.maxValue = 5;
            slider.value = 0;
            flag++;
            return;
        }
    }



    private void OnEnable() {
        Player.PlayerCoinInfo += CoinReciever;
        Player.PlayercoinsetMaxLvl2 += CoinMaxSet;
    }

    private void OnDisable() {
        Player.PlayerCoinInfo -= CoinReciever;
        Player.PlayercoinsetMaxLvl2 -= CoinMaxSet;
    }

   
}
