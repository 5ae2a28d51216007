using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public void ResumeButton()
    {
        // Restores normal time, which GameManager set to zero when it opened the menu.
        Time.timeScale = 1;
        // Expects the first UI sound group to hold at least one clip.
        AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.UISounds[0].sound[0]);
        gameObject.SetActive(false);
    }

    public void ExitButton()
    {
        SceneManager.LoadScene(0);
    }
}
