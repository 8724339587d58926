/*
 * House stage that rebuilds a fresh copy of its props and resets its collectable items each time
 * it is shown, and hides the items along with the stage.
 */
using UnityEngine;

public class HouseController : StageController
{
    [Header("HouseController")]
    public CollectableItemsController collectableItemsController;
    public GameObject propsPrefab;

    private GameObject props;

    #region Show StageController

    public void Show(GameMode gameMode)
    {
        base.Show();

        ShowProps();

        collectableItemsController.Show();
    }

    #endregion

    #region Hide

    public override void Hide()
    {
        base.Hide();

        if (collectableItemsController != null)
        {
            collectableItemsController.Hide();
        }
    }

    #endregion

    #region Private Methods

    private void ShowProps()
    {
        if (props != null) {
            Destroy(props);
        }

        // The template is deactivated if it is active in the scene, so only the fresh copy is
        // seen.
        if (propsPrefab != null && propsPrefab.activeInHierarchy) {
            propsPrefab.SetActive(false);
        }

        if (propsPrefab != null) {
            // The copy is created as a child of this stage and activated, since it may inherit the
            // template's inactive state.
            props = Instantiate(propsPrefab, transform);
            props.SetActive(true);
        }
    }

    #endregion
}
