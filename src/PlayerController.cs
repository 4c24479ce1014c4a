/*
 * Handles touch input on the game screen and switches between play and item-preview states. Update
 * casts a ray from each new first touch that is not over UI, limited to the layer mask chosen by
 * currentLayer, and calls Click on the ITouchable it hits. ActivateOpeningMode moves to mask 1 and
 * starts fading in a preview background; ActivateGameMode returns to mask 0 and hides it.
 * CheckGameMode runs on Awake and enters game mode if tokens remain or a token at cost index 0 is
 * affordable; otherwise UI_Controller gets NoMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour {

    public static PlayerController instance;

    [SerializeField] private LayerMask[] TouchableMasks;
    [SerializeField] private int currentLayer;

    [SerializeField] private UI_Controller UI_Controller;

    private bool isPreviewItemMode;
    [SerializeField] private GameObject PreviewModeBackground;
    private Material previewBackgroundMaterial;
  

    public Capsule previewCapsule;
    [SerializeField] private Token tokens; //проверить есть ли у нас жетоны в наличие
    [SerializeField] private TokenShop tokenShop; //для проверки количества денег покупки жетончика
    [SerializeField] private Transform tokenViewPosition;
    [SerializeField] private Transform hookViewPosition;
    [SerializeField] public Transform itemPresentationPoint;


    void Awake ()
    {
        instance = this;
        previewBackgroundMaterial = PreviewModeBackground.GetComponent<MeshRenderer>().material;

        CheckGameMode();
    }
	
	void Update ()
    {
        if (isPreviewItemMode)
        {
            // Each frame moves alpha 1% of the remaining way toward 0.8, with no deltaTime. From 0
            // that gives 0.8 × (1 − 0.99^n), about 0.5 after 100 frames.
            previewBackgroundMaterial.color = new Color(
                   previewBackgroundMaterial.color.r, 
                   previewBackgroundMaterial.color.g, 
                   previewBackgroundMaterial.color.b,
                   Mathf.Lerp(previewBackgroundMaterial.color.a,0.8f,0.01f)
                   );
        }

        // Only the first touch is read, only in its Began phase, and it is skipped when its finger
        // id is over a UI element.
        if (Input.touchCount > 0 && !EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
        {
            if(Input.touches[0].phase == TouchPhase.Began)
            { //обработка касания
                CastRay(Input.touches[0].position);
            }
        }
    }


    private void CastRay(Vector2 position)
    {
        Ray ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;
        LayerMask mask = TouchableMasks[currentLayer];
        // The ray reaches 100 units, and a miss leaves hit.collider null.
        Physics.Raycast(ray, out hit, 100, mask);

        if (hit.collider != null)
        {
            // Every collider on the touchable layers needs an ITouchable on the same object,
            // because the GetComponent result is used unchecked.
            hit.transform.GetComponent<ITouchable>().Click();
        }
    }


    //включается анимация открытия
    public void ActivateOpeningMode()
    {
       // если какой топ происходит открытие, то отключить любое касание приложения, включить чтение касания, только меню
        currentLayer = 1;
        PreviewModeBackground.SetActive(true);
        isPreviewItemMode = true;
        UI_Controller.ActivateFlyToCamMode();
    }


    public void ChangeCamViewToHookMode()
    {
        transform.position = hookViewPosition.position;
    }

    public void ChangeCamViewToTokenMode()
    {
        transform.position = tokenViewPosition.position;
    }


    public void ItemHasOpened(int id)
    {
        UI_Controller.SetGameState(UI_Controller.GameState.ItemPreviewMode);
        UI_Controller.ShowMonsterNameAndQuality(id);
    }

    //выключается анимация открытия
    public void DeactivateOpeningMode()
    {
        UI_Controller.HideMonsterNameAndQuality();
        // Destroys the capsule's whole GameObject, so the public previewCapsule must be set before
        // this call.
        Destroy(previewCapsule.gameObject);
    }

    //провекра может ли пользователь продолжать играть
    public void CheckGameMode()
    {
        // Only the total across all three token types is checked, so one token of any type lets
        // play continue.
        if (tokens.GetTotalCountOfTokens() <= 0)
        {
            // Money is compared with the price at index 0 of tokenShop's costs.
            if(FoodMachineSimulator.GameManager.instance.CheckMoney(tokenShop.GetCost(0)))
            {
                ActivateGameMode();
            }
            else
            {
                UI_Controller.SetGameState(UI_Controller.GameState.NoMoney);
            }
        }
        else
        {
            ActivateGameMode();
        }
    }

    //выключается анимация открытия
    public void ActivateGameMode()
    {
        UI_Controller.SetGameState(UI_Controller.GameState.Game);
        // Alpha drops back to 0, so the next ActivateOpeningMode fades in from transparent.
        previewBackgroundMaterial.color = new Color(
            previewBackgroundMaterial.color.r,
            previewBackgroundMaterial.color.g,
            previewBackgroundMaterial.color.b,
            0);

        PreviewModeBackground.SetActive(false);
        currentLayer = 0;
    }
}
