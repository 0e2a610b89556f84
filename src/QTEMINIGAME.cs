/*
 * Runs a timed arrow-key prompt loop. Update shows a random direction, starts a 3.5 second timeout
 * and watches the matching axis. A match runs RightStuff, which shows PASS, clears the text two
 * seconds later and counts a success in BagCount. With no match in time, EndGame shows FAILED
 * instead. Both paths reset waitingForkey to 0 after four seconds of messages, which makes the
 * next Update pick a new prompt, and four successes load Bag_3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class QTEMINIGAME : MonoBehaviour
{   
    public GameObject DisplayerBox;
    public GameObject PassBox;
    /// <summary>
    /// Current prompt: 1 is UP, 2 is DOWN, 3 is LEFT and 4 is RIGHT. A value of 0 means no prompt
    /// accepts input.
    /// </summary>
    public int QTEGEN;
    /// <summary>
    /// A value of 0 means a new prompt is due, and 1 means a prompt or its result is on screen.
    /// </summary>
    public int waitingForkey;
    public int correctkey;
    /// <summary>
    /// This is 1 while a round is open. RightStuff and EndGame set it to 2 so the other one does
    /// not also report a result.
    /// </summary>
    public int countGame;
    public int BagCount;

    // Update is called once per frame
    void Update()
    {
           
        // Runs once per round, because waitingForkey stays 1 until a coroutine resets it, so no
        // second timer starts meanwhile.
        if(waitingForkey == 0)
        {
            // The integer overload of Random.Range excludes the upper bound, so this yields 1 to 4.
            QTEGEN = Random.Range(1,5);
            countGame = 1;
            // This timeout only fails the round if countGame is still 1 after 3.5 seconds.
            StartCoroutine(EndGame());

            if(QTEGEN == 1)
            {
                waitingForkey = 1;
                DisplayerBox.GetComponent<Text>().text = "[UP]";
            }

            if(QTEGEN == 2)
            {
                waitingForkey = 1;
                DisplayerBox.GetComponent<Text>().text = "[DOWN]";
            }

            if (QTEGEN == 3)
            {
                waitingForkey = 1;
                DisplayerBox.GetComponent<Text>().text = "[LEFT]";
            }

            if (QTEGEN == 4)
            {
                waitingForkey = 1;
                DisplayerBox.GetComponent<Text>().text = "[RIGHT]";
            }

        }
 

        // For keyboard input, GetAxisRaw returns exactly -1, 0 or 1, so the exact comparison
        // holds. Other keys are ignored and the timeout decides the round.
        if(QTEGEN == 1 && Input.GetAxisRaw("Vertical") == 1)
        {
            
            if(Input.GetAxisRaw("Vertical") == 1)
            {
                correctkey = 1;
                StartCoroutine(RightStuff());
            }

            else
            {
                correctkey = 2;
                StartCoroutine(RightStuff());
            }

        }


        if(QTEGEN == 2 && Input.GetAxisRaw("Vertical") == -1)
        {
            if(Input.GetAxisRaw("Vertical") == -1)
            {
                correctkey = 1;
                StartCoroutine(RightStuff());
            }
            
            else
            {
                correctkey = 2;
                StartCoroutine(RightStuff());
            }

        }


        if(QTEGEN == 3 && Input.GetAxisRaw("Horizontal") == -1)
        {

             if(Input.GetAxisRaw("Horizontal") == -1)
            {
                correctkey = 1;
                StartCoroutine(RightStuff());
            }
            
            else
            {
                correctkey = 2;
                StartCoroutine(RightStuff());
            }

        }


        if(QTEGEN == 4 && Input.GetAxisRaw("Horizontal") == 1)
        {
            if(Input.GetAxisRaw("Horizontal") == 1)
            {
                correctkey = 1;
                StartCoroutine(RightStuff());
            }

            else
            {
                correctkey = 2;
                StartCoroutine(RightStuff());
            }

        }


    // Coroutines resume after Update, so the scene loads on the first Update after the fourth
    // success is counted.
    if(BagCount == 4)
        {
            SceneManager.LoadScene("Bag_3");
        }
    }


        IEnumerator RightStuff()
        {
           // Setting the prompt to a value that no prompt uses drops the matching input check,
           // so a held key does not restart this coroutine each frame.
           QTEGEN = 0;
           
              // Example: if the player answers 1 s after the prompt, countGame becomes 2 here, so
              // EndGame skips at 3.5 s, and the round resets at 5 s.
              if(correctkey == 1)
            {
                countGame = 2;

                PassBox.GetComponent<Text>().text = "PASS";
                yield return new WaitForSeconds(2);
                
                correctkey = 0;
                PassBox.GetComponent<Text>().text = "";
                DisplayerBox.GetComponent<Text>().text = "";
                yield return new WaitForSeconds(2);

                // Resetting waitingForkey last means the next round starts only after both waits.
                waitingForkey = 0;
                countGame = 1;
                BagCount += 1;
            }

              if(correctkey == 2)
            {
                countGame = 2;

                PassBox.GetComponent<Text>().text = "FAILED";
                yield return new WaitForSeconds(2);

                correctkey = 0;
                PassBox.GetComponent<Text>().text = "";
                DisplayerBox.GetComponent<Text>().text = "";
                yield return new WaitForSeconds(2);

                waitingForkey = 0;
                countGame = 1;
            }
    }


        IEnumerator EndGame()
        {
            // A correct answer holds countGame at 2 for four seconds, which is longer than this
            // wait, so an answered round is never also failed.
            yield return new WaitForSeconds(3.5f);

              if(countGame == 1)
            {
               // Closing the prompt stops late key presses from starting RightStuff while FAILED
               // is shown.
               QTEGEN = 0; 
               countGame = 2;

                PassBox.GetComponent<Text>().text = "FAILED";
                yield return new WaitForSeconds(2);

                correctkey = 0;
                PassBox.GetComponent<Text>().text = "";
                DisplayerBox.GetComponent<Text>().text = "";
                yield return new WaitForSeconds(2);


                waitingForkey = 0;
                countGame = 1;
            }
        }

}
