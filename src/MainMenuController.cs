/*
 * Starts a game with the character whose button was pressed. The clicked button's name, read from
 * the event system, picks index 0, 1 or 2, and any other name falls back to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    

    public void PlayGame()
    {
        
        var _buttonName = EventSystem.current.currentSelectedGameObject.name;
        int i = 0;
        if (_buttonName == "Button 1"){
            i = 0;
        }else if(_buttonName == "Button 2"){
            i = 1;
        }else if(_buttonName == "Button 3"){
            i = 2;
        }

        // GameManager reads this index when Gameplay loads, to pick the player prefab.
        GameManager.instance.Charindex = i;
        SceneManager.LoadScene("Gameplay");
       
     
    }

    public void Restart(){
        SceneManager.LoadScene("MainMenu");
    }

    
}
