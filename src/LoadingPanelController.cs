/*
 * Animates a loading indicator by showing one icon from a list at a time and moving to the next
 * every animationFrameRate seconds, in a coroutine that runs while the object is active. Show
 * starts the animation, and Hide stops it and hides the current icon.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class LoadingPanelController : BaseMonoBehaviour
{
    [SerializeField] private List<Image> icons;
    [Header("LoaderPanelController")]
    [SerializeField] private float animationFrameRate = 0.1f;

    private int currentImageIndex = 0;

    public bool IsPlaying
    {
        // Counts as playing whenever any icon is active, which is how Show detects a routine that
        // is already running.
        get { return icons.Any((icon) => { return icon.gameObject.activeInHierarchy; }); }
    }

    public override void Init()
    {
        base.Init();

        icons.ForEach((icon) => { icon.gameObject.SetActive(false); }); //hide all icons

        currentImageIndex = 0;
    }

    public override void Show()
    {
        // Does nothing if already animating, so only one routine runs.
        if (!IsPlaying)
        {
            base.Show();
            StartCoroutine(AnimationRoutine());
        }
    }

    public override void Hide()
    {
        base.Hide();

        icons[currentImageIndex].gameObject.SetActive(false); //hide current icon

        StopAllCoroutines();
    }

    IEnumerator AnimationRoutine()
    {
        while (gameObject.activeInHierarchy)
        {
            ShowNextImage();

            yield return new WaitForSeconds(animationFrameRate);
        }
    }

    void ShowNextImage()
    {
        icons[currentImageIndex].gameObject.SetActive(false);

        // The index wraps to 0 after the last icon, so with three icons it runs 1, 2, 0, 1. After
        // Init the first icon shown is index 1, because the index moves before the icon is shown.
        currentImageIndex = currentImageIndex < icons.Count - 1 ? currentImageIndex + 1: 0;

        icons[currentImageIndex].gameObject.SetActive(true);
    }
}
