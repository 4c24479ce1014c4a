/*
 * Starts asynchronous scene loads and shows an optional loading panel while they run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Managers
{
    public class LoadingManager : MonoBehaviour
    {
        private static LoadingManager instance;
        /// <summary>
        /// Found in the scene on first use and cleared in OnDestroy, so the manager in a later
        /// scene is looked up again.
        /// </summary>
        public static LoadingManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<LoadingManager>();
                }
                return instance;
            }
        }

        [SerializeField] private GameObject loadingPanel;

        private void OnDestroy()
        {
            instance = null;
        }

        public void LoadSceneAsync(string scene_name)
        {
            // The returned operation is not kept, so the new scene switches in as soon as it is
            // ready; the panel is shown here and never hidden.
            SceneManager.LoadSceneAsync(scene_name);
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }

        public void LoadSceneAsync(int buildIndex)
        {
            SceneManager.LoadSceneAsync(buildIndex);
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }

        public void ReloadScene()
        {
            // Reload works by the active scene's build index.
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
            if (loadingPanel != null)
            {
                loadingPanel.SetActive(true);
            }
        }
    }
}
