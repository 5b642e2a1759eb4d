/*
 * Greys out and disables the play-services buttons while the UM game service is not connected, and
 * restores them once it connects. Awake collects every Image and Button under playServices and
 * applies the current connection state at once. Later changes arrive through
 * OnConnectionStateChnaged. Each update also writes the flag to GlobalPrefs.ConnectedPlay.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;

public class GameServicesBUttons : MonoBehaviour {
    public GameObject playServices;
    public Image playServiceButtonImage;
    private Image[] playServicesImages;
    private Button[] playServicesButtons;

    private bool connectedToPlayServices;

    /// <summary>
    /// Translucent white with alpha 0.33, used for icons while disconnected.
    /// </summary>
    private Color inactiveColor = new Color(1, 1, 1, 0.33f);

    private void OnEnable() {
        UM_GameServiceManager.OnConnectionStateChnaged += OnConnectionStateChanged;
    }

    private void OnDisable() {
        UM_GameServiceManager.OnConnectionStateChnaged -= OnConnectionStateChanged;
    }

    void Awake() {
        // GetComponentsInChildren also includes components on playServices itself.
        playServicesImages = playServices.GetComponentsInChildren<Image>();
        playServicesButtons = playServices.GetComponentsInChildren<Button>();

        // Applies the state at startup, since the event only reports later changes.
        OnConnectionStateChanged(Singleton<UM_GameServiceManager>.Instance.ConnectionSate);
    }

    void OnConnectionStateChanged(UM_ConnectionState state) {
        if (state == UM_ConnectionState.CONNECTED) {
            connectedToPlayServices = true;
        }
        else {
            connectedToPlayServices = false;
        }
        GlobalPrefs.Instance.ConnectedPlay = connectedToPlayServices;
        SetGameServicesIcons();
    }

    private void SetGameServicesIcons() {
        // playServiceButtonImage is recoloured inside this loop, so it keeps its colour when
        // playServices has no Image components.
        for (int i = 0; i < playServicesImages.Length; i++) {
            if (connectedToPlayServices) {
                playServicesImages[i].color = Color.white;
                playServiceButtonImage.color = Color.white;
            }
            else {
                playServicesImages[i].color = inactiveColor;
                playServiceButtonImage.color = inactiveColor;
            }
        }

        for (int k = 0; k < playServicesButtons.Length; k++) {
            if (connectedToPlayServices) {
                // Disabling the Button component stops clicks while the object stays visible.
                playServicesButtons[k].enabled = true;
            }
            else {
                playServicesButtons[k].enabled = false;
            }
        }
    }
}
