/*
 * Keeps the particle renderers under this object on only while a chosen menu object is active by
 * its own flag. Update compares the menu's activeSelf with readyToShow and toggles every renderer
 * only when the two disagree, so it writes once per change rather than every frame.
 */
using UnityEngine;

public class UIHideParticle : MonoBehaviour {
    
    public GameObject menuToShowParticle;
    private ParticleSystemRenderer[] particleSystemRender;
    /// <summary>
    /// True after the renderers were hidden. It starts false, so a menu that is already active
    /// leaves the renderers as authored.
    /// </summary>
    private bool readyToShow;

    private void Start()
    {
        particleSystemRender = GetComponentsInChildren<ParticleSystemRenderer>();
    }

    private void Update()
    {
        if (menuToShowParticle != null)
        {
            if (readyToShow && menuToShowParticle.activeSelf)
            {
                for (int i = 0; i < particleSystemRender.Length; i++)
                {
                    particleSystemRender[i].enabled = true;
                    
                }
                readyToShow = false;
            }

            if (!readyToShow && !menuToShowParticle.activeSelf)
            {
                for (int i = 0; i < particleSystemRender.Length; i++)
                {
                    particleSystemRender[i].enabled = false;
                }
                readyToShow = true;
            }
        }
    }

  
}
