/*
 * Shows a loading panel until two loads report in: GBNHZinit's result and LANRIDORCloud's load of
 * the book named bookId. Each callback appends a status line to charText and sets its own flag,
 * and whichever finishes second hides the panel, so their order does not matter. The cloud
 * callback reads the "characters" sheet as CharInfo rows and lists each row's name, age and
 * health.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour
{
    [SerializeField] private GameObject loadingPanel;
    [SerializeField] private Text charText;

    /// <summary>
    /// Only OnLoad calls whose id equals this value are handled, and other books are ignored.
    /// </summary>
    [SerializeField] private string bookId;

    private bool adsLoaded;
    private bool balanceLoaded;

    [System.Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }

    void Start()
    {
        charText.text = "Загрузка данных..\n";
    }

    void OnEnable()
    {
        loadingPanel.SetActive(true);

        // The listeners are added on enable and removed on disable, so a hidden screen gets no
        // callbacks.
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
        LANRIDORCloud.AddOnLoadListener(OnLoad);
    }

    void OnDisable()
    {
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
        LANRIDORCloud.RemoveOnLoadListener(OnLoad);
    }

    void OnAdsLoad(bool ok)
    {
        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : 
            "Не загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;
        if (balanceLoaded)
            loadingPanel.SetActive(false);
    }

    private void OnLoad(string id, bool succsess)
    {
        if (id == bookId)
        {
            // Rows are read whether or not the load succeeded. The success flag only changes the
            // message, which names the cloud on success and a file otherwise.
            CharInfo[] chars = (CharInfo[])LANRIDORCloud.ReadSheet<CharInfo>(bookId, "characters");

            if(chars != null)
            {
                charText.text += succsess ? "Облако доступно\nЗагружены данные из <b>облака</b>\n" :
                    "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";

                for (int i = 0; i < chars.Length; i++)
                {
                    charText.text += i + " - " + 
                    chars[i].name + " (" + chars[i].age + ") <color=red>" + chars[i].health + "</color>\n";
                }
            }
            else
            {
                charText.text += succsess ? "Облако доступно\nДанных нет\n" :
                    "<color=red>Облако недоступно</color>\nДанных в файле нет\n";
            }

            // Set whether or not rows were found, so an empty or missing sheet still lets loading
            // finish.
            balanceLoaded = true;

            if (adsLoaded)
                loadingPanel.SetActive(false);

        }
    }
    public void Restart()
    {
        // Shows the loading panel again before reloading scene 0.
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(0);
    }

    public void Reward()
    {
        charText.text = "Reward\n";
    }
}
