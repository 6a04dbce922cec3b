/*
 * Button handlers: Home loads the MainMenu scene, and Restart reloads the active scene by its
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeRestart : MonoBehaviour
{
    public void Home(){
            SceneManager.LoadScene("MainMenu");
        }

   public void Restart(){
       SceneManager.LoadScene(SceneManager.GetActiveScene().name);
   }
}
