/*
 * Switches the main menu among three panels so that exactly one is active at a time. The back
 * button appears only when the primary menu is hidden. Each switch plays the first UI sound at a
 * random pitch, and Start begins the first music track through the shared AudioManager.
 */
using UnityEngine;

public class MenuPanels : MonoBehaviour
{
    public GameObject primMenu;
    public GameObject infoPanel;
    public GameObject creditsPanel;
    public GameObject backButton;


    private void Start()
    {
        // Relies on AudioManager.instance already being assigned, and on music[0] holding at least
        // one sound.
        AudioManager.instance.PlayMusic(AudioManager.instance.soundData.music[0].sound[0]);
    }

    public void SwitchToPrim()
    {
        AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.UISounds[0].sound[0]);
        backButton.SetActive(false);
        primMenu.SetActive(true);
        infoPanel.SetActive(false);
        creditsPanel.SetActive(false);
    }

    public void SwitchToInfo()
    {
        AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.UISounds[0].sound[0]);
        backButton.SetActive(true);
        primMenu.SetActive(false);
        infoPanel.SetActive(true);
        creditsPanel.SetActive(false);
    }

    public void SwitchToCredits()
    {
        AudioManager.instance.PlaySoundRandomPitch(AudioManager.instance.soundData.UISounds[0].sound[0]);
        backButton.SetActive(true);
        primMenu.SetActive(false);
        infoPanel.SetActive(false);
        creditsPanel.SetActive(true);
    }
}
