/*
 * Loads scene index 1 on Start. A coroutine waits three seconds, loads the scene asynchronously
 * and writes the percent to the text each frame until done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    //Preparation for loading text %
    public Text progressText;
    public Slider slider;

    private void Start()
    {
        LoadLevel(1);
    }

    //load in async
    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }

    //load in async, text %
    IEnumerator LoadAsynchronously(int sceneIntex)
    {
        yield return new WaitForSeconds(3f);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIntex);

        while(!operation.isDone)
        {
            // Unity's progress stops at 0.9 until activation, so dividing scales it to 0–1; e.g.
            // 0.45 gives 0.5, shown as "50%".
            float progress = Mathf.Clamp01(operation.progress / .9f);
            progressText.text = progress * 100f + "%";

            yield return null;

        }

    }

}
