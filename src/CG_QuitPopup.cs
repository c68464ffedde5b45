/*
 * Pauses game time while the quit popup is enabled and restores it when the popup is disabled or
 * answered. Yes leads to the main menu scene.
 */
using UnityEngine;

public class CG_QuitPopup : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {
        Time.timeScale = 1;
    }

    void OnEnable()
    {
        Time.timeScale = 0;
    }

    public void No()
    {
        Time.timeScale = 1;
        CG_GameManager.instance.HideQuitPopup();
    }

    public void Yes()
    {
        Time.timeScale = 1;
        // The time scale must be restored first, because Invoke runs on scaled time and would
        // never fire while paused.
        Invoke("Quit", 0.5f);
    }

    void Quit()
    {
        ScreenFader.GetInstance().EndScene("MainMenu");
    }


}
