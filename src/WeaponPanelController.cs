/*
 * Weapon button panel that tracks a Stat handed to Show. The button is enabled only when the load
 * is full, and a click raises the static PlayButtonClickEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanelController : BaseMonoBehaviour {
    [SerializeField] private Button playButton = null;
    [SerializeField] private Image fillImage = null;

    public delegate void PlayButtonClickEventHandler();
    public static event PlayButtonClickEventHandler PlayButtonClickEvent =  () => { };
    
    private Stat weaponLoad = null;

    private void Update() {
        if (weaponLoad != null) {
            playButton.interactable = weaponLoad.IsFull;
            // The image fills by the share of the load still missing, so it is empty once the
            // value reaches maxValue.
            fillImage.fillAmount = ((weaponLoad.maxValue - weaponLoad.value) / weaponLoad.maxValue);
        }
    }

    public override void Init() {
        base.Init();
        playButton.onClick.AddListener(() => { PlayButtonClickEvent.Invoke(); });
    }

    public void Show(Stat weaponLoad) {
        base.Show();
        this.weaponLoad = weaponLoad;
    }
}
