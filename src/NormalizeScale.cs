using UnityEngine;

public class NormalizeScale : MonoBehaviour
{
    public Vector2 scale01MinMax;
    public Vector2 normalizedScaleMinMax;

    public float number;
    public float normalizedNumber;

    // Update is called once per frame
    void Update()
    {
        normalizedNumber = (number - scale01MinMax.x) / (scale01MinMax.y - scale01MinMax.x);
        normalizedNumber *= normalizedScaleMinMax.y - normalizedScaleMinMax.x;
        normalizedNumber += normalizedScaleMinMax.x;
    }

    /// <summary>
    /// convert currentvalue to A scale from B scale
    /// </summary>
    /// <param name="scaleA_minValue"> minvalue of scale A</param>
    /// <param name="scaleA_maxValue"> maxvalue of scale A</param>
    /// <param name="scaleB_minValue"> minvalue of scale B</param>
    /// <param name="scaleB_maxValue"> maxvalue of scale B</param>
    /// <param name="scaleA_Value"> value that you want to normalize to scale B from scale A</param>
    /// <returns></returns>
    public static float ConvertFloat_ScaleToScale(float scaleA_minValue, float scaleA_maxValue, float scaleB_minValue, float scaleB_maxValue, float scaleA_Value)
    {
        float normalizedNumber = (scaleA_Value - scaleA_minValue) / (scaleA_maxValue - scaleA_minValue);
        normalizedNumber *= scaleB_maxValue - scaleB_minValue;
        return scaleB_minValue + normalizedNumber;
    }

    /// <summary>
    /// convert currentvalue to A scale from B scale in reverse order
    /// </summary>
    /// <param name="scaleA_minValue"> minvalue of scale A</param>
    /// <param name="scaleA_maxValue"> maxvalue of scale A</param>
    /// <param name="scaleB_minValue"> minvalue of scale B</param>
    /// <param name="scaleB_maxValue"> maxvalue of scale B</param>
    /// <param name="scaleA_Value"> value that you want to normalize to scale B from scale A</param>
    /// <returns></returns>
    public static float ConvertFloat_ScaleToScaleReverse(float scaleA_minValue, float scaleA_maxValue, float scaleB_minValue, float scaleB_maxValue, float scaleA_Value)
    {
        float normalizedNumber = (scaleA_Value - scaleA_minValue) / (scaleA_maxValue - scaleA_minValue);
        normalizedNumber *= scaleB_maxValue - scaleB_minValue;
        normalizedNumber = scaleB_maxValue - normalizedNumber;
        return normalizedNumber;
    }

    /// <summary>
    /// convert to zero One Scale
    /// </summary>
    /// <param name="scale_minValue"> minvalue of scale</param>
    /// <param name="scale_maxValue"> maxvalue of scale</param>
    /// <param name="scale_Value"> value that you want to normalize </param>
    /// <returns></returns>
    public static float ConvertFloat_ScaleToScaleZeroToOne(float scale_minValue, float scale_maxValue, float scale_Value)
    {
        float normalizedNumber = (scale_Value - scale_minValue) / (scale_maxValue - scale_minValue);
        return normalizedNumber;
    }

    /// <summary>
    /// convert to zero One Scale In Reverse 
    /// </summary>
    /// <param name="scale_minValue"> minvalue of scale</param>
    /// <param name="scale_maxValue"> maxvalue of scale</param>
    /// <param name="scale_Value"> value that you want to normalize </param>
    /// <returns></returns>
    public static float ConvertFloat_ScaleToScaleZeroToOneReverse(float scale_minValue, float scale_maxValue, float scale_Value)
    {
        float normalizedNumber = (scale_Value - scale_minValue) / (scale_maxValue - scale_minValue);
        normalizedNumber = 1 - normalizedNumber;
        return normalizedNumber;
    }

}
