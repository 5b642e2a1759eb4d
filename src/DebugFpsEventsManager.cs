/*
 * Holds an Inspector-filled array of DebugItem records and two private factories that build one
 * from a position and colour, optionally with a name and a display slot.
 */
using UnityEngine;

public class DebugFpsEventsManager : MonoBehaviour
{
    public DebugItem[] debugItems;
    private IDebugable[] _IDebugable;

    void Awake()
    {

    }

    void Start()
    {
        
    }

    private DebugItem OnDebugFPS(float _position, Color _color)
    {
        return new DebugItem
        {
            position = _position,
            color = _color
        };
    }

    private DebugItem OnDebugFPS(string _name, float _position, Color _color, int _dysplayPosition)
    {
        return new DebugItem
        {
            name = _name,
            position = _position,
            color = _color,
            dysplayPosition = _dysplayPosition
        };
    }

    /// <summary>
    /// A plain record with public fields; fields the short factory leaves out stay at null, 0 or a
    /// fully transparent black colour.
    /// </summary>
    public class DebugItem
    {
        public string name;
        public float position;
        public Color color;
        public int dysplayPosition;
    }
}
