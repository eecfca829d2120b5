/*
 * Shows a message in the Text child and hides that child again after three seconds. Each new toast
 * cancels the pending hide, so only the latest message's timer runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    private const float SHOW_SECONDS = 3f;

    public void ShowToast(string message)
    {
        GameObject text = transform.Find("Text").gameObject;
        text.GetComponent<Text>().text = message;
        text.SetActive(true);
        // Activates the toast object too, since a coroutine can't start on an inactive object.
        gameObject.SetActive(true);

        // Cancels the earlier hide, so it can't cut the new message short.
        StopAllCoroutines();
        StartCoroutine(HideAfterDelay(text));
    }

    private IEnumerator HideAfterDelay(GameObject text)
    {
        yield return new WaitForSeconds(SHOW_SECONDS);
        // Hides only the text; the toast object itself stays active.
        text.SetActive(false);
    }
}
