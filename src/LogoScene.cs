/*
 * Shows the ad panel first. When CloseAD is called, the logo panel replaces it, and the Main scene
 * loads after LogoTime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoScene : MonoBehaviour {

    public GameObject ADPanel;
    public GameObject LogoPanel;
    public float LogoTime=1.0f;

    void Awake()
    {
        ADPanel.SetActive(true);
        LogoPanel.SetActive(false);
    }
  

    public void CloseAD()
    {
        ADPanel.SetActive(false);
        LogoPanel.SetActive(true);
        // Invoke finds the method by its name string, so renaming SwitchScene breaks this call
        // without any error.
        Invoke("SwitchScene", LogoTime);
    }

    private void SwitchScene()
    {
        SceneManager.LoadScene("Main");
    }
}
