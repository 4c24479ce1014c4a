/*
 * When the machine is not broken, spawns a copy of the token, triggers its "fly" animation, runs
 * machine.TokenFly(1) as a coroutine on this component and destroys the copy after 2 seconds.
 * Before the tutorial is completed, the press also restores time scale 1 and closes the tutorial.
 */
using UnityEngine;

public class TokenButton : MonoBehaviour {

    [SerializeField] private FoodMachine machine;
    [SerializeField] private GameObject token;

    public void AddToken()
    {
        if (!machine.IsBroken())
        {
            if (PlayerPrefs.GetInt("TutorialCompleted", 0) == 0) //если обучение не пройдено 
            {
                Time.timeScale = 1f; //разгон время
                Tutorial.instance.CloseTutorial();
            }
            GameObject newToken = Instantiate(token, token.transform.position, token.transform.rotation);
            newToken.GetComponent<Animator>().SetTrigger("fly");
            StartCoroutine(machine.TokenFly(1));
            Destroy(newToken, 2);
        }
    }
}
