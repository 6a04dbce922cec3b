/*
 * Briefly shows a guide text. 0.6 seconds after start it enables the text and fades it in; about a
 * second later it fades the text out and disables this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 
using UnityEngine.UI; 

public class Guidetext : MonoBehaviour
{
     private Text text;
    private bool wait;
      
    
    void Start()
    {
        text = GetComponent<Text>();
        StartCoroutine(waitStart());
       
    }

    /// <summary>
    /// Once wait is true, each frame starts another waitEnd, until the first of them disables this
    /// component and Update stops running.
    /// </summary>
    private void Update() {
        if (wait){
             StartCoroutine(waitEnd());
        
        }

        

       }

    IEnumerator waitStart(){
        yield return new WaitForSeconds(0.6f);
        text.enabled = true;
        // wait is still false here, so this call fades in; wait is set true only afterwards.
        StartCoroutine(FadeImage(wait));
        wait = true;
    }
   
      IEnumerator waitEnd(){
        yield return new WaitForSeconds(1f);
        StartCoroutine(FadeImage(wait));
        this.enabled = false;
    }
     IEnumerator FadeImage(bool wait)
    {
        if (wait == true)
        {
            // loop over 1 second backwards
            for (float i = 1; i >= 0; i -= Time.deltaTime)
            {
                // set color with i as alpha
                text.color = new Color(1, 1, 1, i);
                yield return null;
            }
            
        }
        else
        {
             // Alpha climbs from 0 by each frame's deltaTime, so at 60 frames per second the fade
             // takes about 60 frames, or one second.
             for (float i = 0; i <= 1; i += Time.deltaTime)
            {
                // set color with i as alpha
                text.color = new Color(1, 1, 1, i);
                yield return null;
            }
        }
    }
}
