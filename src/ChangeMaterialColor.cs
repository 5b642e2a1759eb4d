/*
 * A death effect that tints every listed material from white toward finalColor over time seconds,
 * setting both the _MainColor and _Color properties each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeMaterialColor : MonoBehaviour, IDeath {

    public Material[] allMaterials;

    public Color finalColor;

    Material mat;

    public float time = 0.8f;

    public void PlayAnimation ()
    {
        StartCoroutine(ChangeColor());
	}

    IEnumerator ChangeColor ()
    {
        float lerpTime = 0;

        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;

            // Color.Lerp clamps this fraction, so the last frame, where it passes 1, lands exactly
            // on finalColor; for example, with time 0.8 at 0.4 seconds the tint is halfway.
            float percentage = lerpTime / time;


            Color color = Color.Lerp(Color.white, finalColor, percentage);

            foreach (var material in allMaterials)
            {
                material.SetColor("_MainColor", color);
                material.SetColor("_Color", color);
            }


            yield return null;
        }
    }

    /// <summary>
    /// Both properties go back to white here so the tint written by ChangeColor does not stay on
    /// these materials afterward.
    /// </summary>
    void OnDestroy()
    {
        foreach (var material in allMaterials)
        {
            material.SetColor("_MainColor", Color.white);
            material.SetColor("_Color", Color.white);
        }
    }
}
