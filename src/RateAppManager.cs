/*
 * Runs a star-rating prompt: each star button picks a rating, which lights the gold stars up to it
 * and is stored in PlayerPrefs. Submitting with a rating closes the modal and marks the prompt as
 * not to be shown again, as declining does. On Android, submitting sends four or more stars to the
 * store page; on iOS it opens a store link.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class RateAppManager : MonoBehaviour {

  /// <summary>
  /// Paired with goldStars by index. Start reads goldStars[i] for every index of whiteStars, so
  /// goldStars must be at least as long.
  /// </summary>
  public GameObject[] whiteStars;
  public GameObject[] goldStars;

  /// <summary>
  /// Holds the number of chosen stars, one more than the star index. 0 means none is chosen, which
  /// RedirectUserToRate treats as no answer. Because it is static, every instance shares it.
  /// </summary>
  public static int currentRating = 0;
  Button rateAppBtn;
  Button dontAskBtn;
  Button remindMeBtn;

  // Use this for initialization
  void Start() {

    rateAppBtn = gameObject.transform.Find("BottomPanel/RateAppButton").GetComponent<Button>();
    rateAppBtn.onClick.AddListener(() => {
      RedirectUserToRate();
    });

    dontAskBtn = gameObject.transform.Find("BottomPanel/NoThanks").GetComponent<Button>();
    dontAskBtn.onClick.AddListener(() => {
      DontAskAgain();
    });

    remindMeBtn = gameObject.transform.Find("BottomPanel/RemindMe").GetComponent<Button>();
    remindMeBtn.onClick.AddListener(() => {
      ModalController.Instance().CloseModal();
    });

    for (int i = 0; i < whiteStars.Length; i++) {
      // Copies the loop index so each listener keeps its own star index. A lambda that captured i
      // itself would see the value i has after the loop ends.
      int rating = i;
      whiteStars[i].GetComponent<Button>().onClick.AddListener(() => {
        ChangeRating(rating);
      });
      goldStars[i].GetComponent<Button>().onClick.AddListener(() => {
        ChangeRating(rating);
      });
    }

    // First run has no star: -1 lights none and leaves currentRating 0; otherwise the stored
    // value is a zero-based star index, which ChangeRating below turns back into a count.
    if (!PlayerPrefs.HasKey("App-Rating")) {
      currentRating = -1;
    } else {
      currentRating = PlayerPrefs.GetInt("App-Rating");
    }

    transform.Find("TopPanel/Text").GetComponent<Text>().text = Translation.GetText("rate-app");
    transform.Find("BottomPanel/RateAppButton/Text").GetComponent<Text>().text = Translation.GetText("submit");
    transform.Find("BottomPanel/RemindMe/Text").GetComponent<Text>().text = Translation.GetText("remind-me-later");
    transform.Find("BottomPanel/NoThanks/Text").GetComponent<Text>().text = Translation.GetText("no-thanks");

    ChangeRating(currentRating);
  }

  // Update is called once per frame
  void Update() {

  }

  public void ChangeRating(int newRating) {
    // Tapping the third star passes index 2. currentRating becomes 3, gold stars 0 to 2 light up,
    // and 2 is stored.
    currentRating = newRating + 1;

    for (int i = 0; i < goldStars.Length; i++) {
      if (i <= newRating) {
        goldStars[i].SetActive(true);
      } else {
        goldStars[i].SetActive(false);
      }
    }

    PlayerPrefs.SetInt("App-Rating", newRating);
  }

  public void RedirectUserToRate() {

    if (RateAppManager.currentRating == 0) {
      Helpers.ShowToast(Translation.GetText("rate-app-question"));
    } else {
      ModalController.Instance().CloseModal();

      try {
        if (Application.platform == RuntimePlatform.Android) {
          // Compares the star count, so only the fourth star (index 3) or higher opens the store;
          // lower ratings just get a thank-you toast. Exceptions from opening a URL are swallowed,
          // and the prompt is marked as done anyway.
          if (RateAppManager.currentRating >= 4) {
            Application.OpenURL("market://details?id=" + Application.identifier);
          } else {
            Helpers.ShowToast(Translation.GetText("taunt-thanks"));
          }
        } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
          Application.OpenURL("https://itunes.apple.com/app/example-app/idYOUR_APP_ID");
        }
      } catch (Exception) {
      }

      PlayerPrefs.SetInt("RATE_DONT_SHOW_STATUS", 1);
    }

  }

  public void DontAskAgain() {
    ModalController.Instance().CloseModal();
    PlayerPrefs.SetInt("RATE_DONT_SHOW_STATUS", 1);
  }
}
