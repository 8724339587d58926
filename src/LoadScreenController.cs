/*
 * Loads scene 1 in the background but holds its activation until loading reaches 0.9 and privacy
 * is accepted. When privacy was not accepted earlier, the privacy panel appears after one second.
 * Its accept button stores the flag and releases the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LoadScreenController : BaseMonoBehaviour
{
  private const string PRIVACY_URL = "http://privacy.example/privacy.html";

  [SerializeField]
  private LoadingPanelController loadingPanelController;

  [SerializeField]
  private GameObject privacyPanel;

  [SerializeField]
  private Button linkButton;

  [SerializeField]
  private Button acceptButton;

  private bool accepted;

  private void Awake()
  {
    linkButton.onClick.AddListener(() =>
    {
      Application.OpenURL(PRIVACY_URL);
    });

    acceptButton.onClick.AddListener(() =>
    {
      privacyPanel.gameObject.SetActive(false);
      GDPRService.SetPrivacyAccepted();
      accepted = true;
    });
  }

  private void Start()
  {
    StartCoroutine(PrivacyPanelRoutine());
    StartCoroutine(LoadSceneRoutine());
    loadingPanelController.Show();
  }

  private IEnumerator LoadSceneRoutine()
  {
    yield return new WaitForSeconds(0.1f);

    AsyncOperation async = SceneManager.LoadSceneAsync(1);
    async.allowSceneActivation = false;

    // Unity stops progress at 0.9 while allowSceneActivation is false, so the loop waits for that
    // value rather than 1.
    while (async.progress < 0.9f || !accepted)
    {
      yield return new WaitForSeconds(Time.deltaTime);
    }

    async.allowSceneActivation = true;
  }

  private IEnumerator PrivacyPanelRoutine()
  {
    accepted = GDPRService.GetPrivacyAccepted();
    privacyPanel.SetActive(false);

    yield return new WaitForSeconds(1f);
    privacyPanel.SetActive(!GDPRService.GetPrivacyAccepted());
  }
}
