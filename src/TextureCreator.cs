/*
 * Builds a frame-rate benchmark graph. While the game is not paused it stores one FPS sample per
 * frame in a ring buffer as wide as the image, and it records which slot was current each time the
 * player passes another 20 units of x. DisplayFPS computes the highest, lowest and two average
 * values, smooths the samples into two moving-average lines, draws everything into a new texture
 * shown on the UI Image, and writes the figures to the Text fields. Pausing stops sampling,
 * resuming destroys the drawn texture, and OnDestroy frees the sprite and the texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureCreator : MonoBehaviour
{
    public int _imageWide = 2048;
    private int _averageFrameCount = 20;

    private Texture2D _texture;
    private int _imageHeight = 128;
    /// <summary>
    /// One sample per image column, so column x of the graph is buffer slot x whenever it was
    /// written.
    /// </summary>
    private int[] _fpsBuffer;
    private int fpsBufferIndex;
    private bool pause;
    //meteres
    private int[] metersBuffer;
    /// <summary>
    /// The player x at which the next marker is recorded; it starts at 0 and grows by
    /// meterDistance.
    /// </summary>
    private int nextMeterMark;
    private int meterDistance = 20;
    private int meterBufferIndex;

    private int[] averageFramesBuffer;
    private int[] averageFramesBuffer_60;

    public Image image;
    public Text highestFPS_Text;
    public Text averageFPS_Text;
    public Text averageFPS_2_Text;
    public Text lowesFPS_Text;

    private DebugFpsEventsManager debugManager;

    //Display first
    private int AverageFPS;
    private int HighestFPS;
    private int LowestFPS;


    private int AverageFPS_2;
    private int maxAverageFPS_2 = 64;

    private Sprite _sprite;

    void OnEnable()
    {
        EventManager.onPauseGame += OnPause;
    }

    void OnDisable()
    {
        EventManager.onPauseGame -= OnPause;
    }

    void Awake()
    {
        _fpsBuffer = new int[_imageWide];
        // One marker slot for every 20 columns: 2048 / 20 gives 102 slots, which wrap like the
        // sample buffer.
        metersBuffer = new int[_imageWide / meterDistance];

        averageFramesBuffer = new int[_imageWide];
        averageFramesBuffer_60 = new int[_imageWide];
    }

    void Start()
    {

    }

    void Update()
    {
        if (!pause)
        {
            UpdateBuffer();

            //*** Meters ***
            if (PlayerInfo.position.x > nextMeterMark)
            {
                // Only one marker is recorded per frame, so after a jump of more than 20 units the
                // threshold catches up over the following frames.
                nextMeterMark += meterDistance;

                // Stores the sample index, which is the graph column, at which the threshold was
                // crossed; FillTexture draws a dashed red line there.
                metersBuffer[meterBufferIndex] = fpsBufferIndex;
                meterBufferIndex++;
                if (meterBufferIndex >= metersBuffer.Length)
                {
                    meterBufferIndex = 0;
                }
            }
        }
    }

    void UpdateBuffer()
    {
        _fpsBuffer[fpsBufferIndex++] = (int)(1.0f / Time.unscaledDeltaTime);
        if (fpsBufferIndex >= _imageWide)
        {
            fpsBufferIndex = 0;
        }
    }

    void FillTexture()
    {
        // An RGB24 texture with no mipmaps, _imageWide by 128 pixels; the sprite's pivot is its
        // lower-left corner. The sprite and texture of the last call are freed first.
        Destroy(_sprite);
        Destroy(_texture);
        _texture = new Texture2D(_imageWide, _imageHeight, TextureFormat.RGB24, false);
        _texture.name = "My Texture";

        _sprite = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), Vector2.zero);

        image.sprite = _sprite;

        Color yellow = new Color(1, 255, 0);
        // Paints the whole background white first, because every later layer is drawn over it.
        for (int y = 0; y < _imageHeight; y++)
        {
            for (int x = 0; x < _imageWide; x++)
            {
                _texture.SetPixel(x, y, Color.white);
            }
        }

        //***METERES***
        for (int y = 0; y < _imageHeight; y += 3)
        {
            // On every third row, each stored marker column gets a red pixel, which gives dashed
            // vertical lines; unused slots hold 0 and draw on column 0.
            for (int i = 0; i < metersBuffer.Length; i++)
            {
                _texture.SetPixel(metersBuffer[i], y, Color.red);
            }
        }

        // Dotted horizontal guides on every other column at rows 15, 30, 45 and 60; one row equals
        // one frame per second, so these are FPS levels.
        for (int x = 0; x < _imageWide; x += 2)
        {
            _texture.SetPixel(x, 60, Color.green);
            _texture.SetPixel(x, 45, yellow);
            _texture.SetPixel(x, 30, Color.yellow);
            _texture.SetPixel(x, 15, Color.red);
        }

        // Fills each column black from row 0 up to just below its sample, so a 45 FPS sample gives
        // a bar 45 pixels tall and a value of 128 or more fills the column.
        for (int y = 0; y < _imageHeight; y++)
        {
            for (int x = 0; x < _imageWide; x++)
            {
                if (y < _fpsBuffer[x])
                {
                    if (y > _imageHeight)
                        y = _imageWide;

                    _texture.SetPixel(x, y, Color.black);
                }
            }
        }

        // Moving averages are plotted one pixel per column: blue for the line capped at 126 and
        // cyan for the line capped at 60.
        for (int x = 0; x < _imageWide; x++)
        {
            _texture.SetPixel(x, averageFramesBuffer[x], Color.blue);
        }
        for (int x = 0; x < _imageWide; x++)
        {
            _texture.SetPixel(x, averageFramesBuffer_60[x], Color.cyan);
        }

        // Apply uploads the SetPixel changes to the GPU; without it the Image would still show the
        // texture as it was before drawing.
        _texture.Apply();
    }

    /// <summary>
    /// Subscribed to EventManager.onPauseGame. Pausing freezes the buffers so the graph shows the
    /// frames before the pause; resuming destroys the texture, and sampling continues from the
    /// index where it stopped.
    /// </summary>
    void OnPause(bool paused)
    {
        if (paused)
        {
            pause = true;
        }
        else
        {
            Destroy(_texture);
            pause = false;
        }
    }

    /// <summary>
    /// Centred moving average: for column i it sums averageFrameCount samples starting at i -
    /// count/2, counts samples outside the buffer as maxValue and caps every sample at maxValue.
    /// Example with count 20 and cap 60: column 0 covers slots -10..9, so ten outside slots add 60
    /// each; if the ten real samples are 30, the average is (600+300)/20 = 45. A zero average is
    /// stored as 1, and integer division drops fractions.
    /// </summary>
    private void CalculateAverageFrames(int[] countingArray, int maxValue, int averageFrameCount)
    {
        int counter = 0;

        for (int i = 0; i < _fpsBuffer.Length; i++)
        {
            int globalFrame = i;
            globalFrame -= averageFrameCount / 2;

            for (int x = 0; x < averageFrameCount; x++)
            {
                int value = 2;

                if (globalFrame < _fpsBuffer.Length && globalFrame >= 0)
                {
                    value = _fpsBuffer[globalFrame];
                }
                else
                {
                    value = maxValue;
                }

                if (value > maxValue)
                {
                    value = maxValue;
                }

                counter += value;
                globalFrame++;
            }

            int avgVal = counter / averageFrameCount;
            avgVal = avgVal == 0 ? 1 : avgVal;
            countingArray[i] = avgVal;
            counter = 0;
        }
    }

    /// <summary>
    /// Skips the first 10 slots, then averages the remaining non-zero samples; slots still at 0 are
    /// left out of the divisor. AverageFPS_2 caps each sample at 64 before averaging. Example:
    /// samples 30, 90 and 0 give AverageFPS 60, AverageFPS_2 (30+64)/2 = 47, highest 90 and lowest
    /// 30. If every slot is zero, both averages keep their earlier values and LowestFPS becomes
    /// int.MaxValue.
    /// </summary>
    private void CalculateFPS()
    {
        int fpsSum = 0;
        int cappedFpsSum = 0;
        int sampleCount = _imageWide;
        int highestFPS = 0;
        int lowestFPS = int.MaxValue;
        //Skipping initial FPS's
        int skipWrongFPS = 10;
        sampleCount -= skipWrongFPS;

        for (int x = skipWrongFPS; x < _imageWide; x++)
        {
            int fps = _fpsBuffer[x];
            if (fps == 0)
            {
                sampleCount--;
            }
            else
            {
                fpsSum += fps;
                cappedFpsSum += fps < maxAverageFPS_2 ? fps : maxAverageFPS_2;

                if (fps > highestFPS)
                {
                    highestFPS = fps;
                }
                if (fps < lowestFPS)
                {
                    lowestFPS = fps;
                }
            }
        }
        if (sampleCount != 0)
        {
            AverageFPS = fpsSum / sampleCount;
            AverageFPS_2 = cappedFpsSum / sampleCount;
        }

        HighestFPS = highestFPS;
        LowestFPS = lowestFPS;
    }

    /// <summary>
    /// The statistics and both averages must be computed before FillTexture, which draws them. The
    /// cap of 126 keeps the blue line inside the 128-row texture.
    /// </summary>
    public void DisplayFPS()
    {
        CalculateFPS();
        CalculateAverageFrames(averageFramesBuffer, 126, _averageFrameCount);
        CalculateAverageFrames(averageFramesBuffer_60, 60, _averageFrameCount);
        FillTexture();

        highestFPS_Text.text = HighestFPS.ToString();
        averageFPS_Text.text = AverageFPS.ToString();
        lowesFPS_Text.text = LowestFPS.ToString();

        averageFPS_2_Text.text = AverageFPS_2.ToString();
    }

    /// <summary>
    /// Frees the sprite and texture created by the last FillTexture.
    /// </summary>
    void OnDestroy()
    {
        Destroy(_sprite);
        Destroy(_texture);
    }
}
