/*
 * Forwards Show and Hide to every listed pickup, so a stage can reset all of them at once, making
 * collected items visible and collectable again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectableItemsController : BaseMonoBehaviour
{
    [SerializeField]
    private List<CollectableItemController> collectableItemsControllers;

    #region Show "StageController"

    public override void Show()
    {
        collectableItemsControllers.ForEach(collectableItemController => {
            collectableItemController.Show();
        });
    }

    #endregion

    #region Hide "StageController"

    public override void Hide()
    {
        collectableItemsControllers.ForEach(collectableItemController => {
            collectableItemController.Hide();
        });
    }

    #endregion
}
