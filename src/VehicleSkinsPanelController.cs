using UnityEngine;

public class VehicleSkinsPanelController : BaseMonoBehaviour {
    [SerializeField] private ToggleGroupController skinsToggleGroupController = null;

    public delegate void SelectButtonClickEventHandler(SkinID skinID);
    public static event SelectButtonClickEventHandler SelectButtonClickEvent = (skinID) => { };

    private bool isShowing;

    public override void Init() {
        base.Init();
        // Button index = SkinID. The toggle group reports its Show as a click too; that one is
        // not a selection, or the screen's Show would select again without end.
        skinsToggleGroupController.Init(index => {
            if (!isShowing) {
                SelectButtonClickEvent.Invoke((SkinID)index);
            }
        });
    }

    public void Show(SkinID skinID) {
        base.Show();
        isShowing = true;
        skinsToggleGroupController.Show((int)skinID);
        isShowing = false;
    }
}
