/*
 * Draws a modal loading spinner: while the static _isProgressRunning is true, OnGUI dims the
 * screen and draws one progress frame centred on it. A coroutine advances the frame index every
 * half second and wraps it within 0..10. Textures and rectangles are computed once in Start from
 * the screen size at that moment.
 */
using UnityEngine;
using System.Collections;

public class LoadingProgress : MonoBehaviour
{
    public static bool _isProgressRunning = false;
    private Texture2D[] mProgressTexture = new Texture2D[12];

    int mCounter;

    private Texture2D _BlackBgTexture;
    private Texture2D[] mTextureProcessing = new Texture2D[3];

    private Rect _mProgressRect;
    private Rect _mRectProcessing;

    private int _ScreenWidth;
    private int _ScreenHeight;

    private int _Width;
    private int _Height;

    private int _Index;
    private int _IndexProcessing;

    // Use this for initialization
    void Start()
    {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        for (int i = 0; i < mProgressTexture.Length; i++)
        {
            // Frames come from Resources/Loading/Progress/1 to 12, and a missing asset leaves null
            // in its slot.
            mProgressTexture[i] = Resources.Load("Loading/Progress/" + (i + 1), typeof(Texture2D)) as Texture2D;
        }

        for (int i = 0; i < mTextureProcessing.Length; i++)
        {
            mTextureProcessing[i] = Resources.Load("Loading/" + (i + 1), typeof(Texture2D)) as Texture2D;
        }

        _Width = mProgressTexture[0].width;
        _Height = mProgressTexture[0].height;
        // Example: on a 960x1600 screen both scale functions double their input, so a 100x100
        // frame becomes 200x200 at (380, 700).
        _mProgressRect = new Rect((_ScreenWidth - ScaleX(_Width)) / 2.0f, (_ScreenHeight - ScaleY(_Height)) / 2.0f, ScaleX(_Width), ScaleY(_Height));

        _Width = mTextureProcessing[0].width + 90;
        _Height = mTextureProcessing[0].height + 40;
        _mRectProcessing = new Rect((_ScreenWidth - _Width * _ScreenWidth / 800) / 2, _mProgressRect.y + _mProgressRect.height + (20 * _ScreenHeight / 480), _Width * _ScreenWidth / 480, _Height * _ScreenHeight / 480);

        _BlackBgTexture = new Texture2D(1, 1);
        _BlackBgTexture.SetPixel(1, 1, Color.black);
        _BlackBgTexture.Apply();
        StartCoroutine(StartTimer());
    }

    IEnumerator StartTimer()
    {
        while (true)
        {
            mCounter++;
            if (mCounter > 10)
            {
                mCounter = 0;
            }

            Debug.Log("______________________________");
            yield return new WaitForSeconds(0.5f);
        }
    }

    void OnGUI()
    {
        if (_isProgressRunning == true)
        {
            Color tempColor = GUI.color;
            GUI.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.5f);
            // The 0.5 alpha set just before turns this full-screen black draw into a dimming
            // overlay. The original GUI.color is then restored, so the frame draws opaque.
            GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _BlackBgTexture);
            GUI.color = tempColor;
            GUI.DrawTexture(_mProgressRect, mProgressTexture[mCounter]);
        }
    }

    void FixedUpdate()
    {
        // The counter never exceeds 10 here, so the modulo test holds only at 0, and each fixed
        // step moves a zero counter to 1.
        if (mCounter % 20 == 0)
        {
            mCounter++;
        }
        if (mCounter > 10)
        {
            mCounter = 0;
        }
    }

    float ScaleX(float x)
    {
        // Grows x by the percentage the screen is wider than 480 px, so at 720 px x becomes 1.5x.
        // Narrower screens shrink it, and ScaleY does the same against 800 px.
        float width = (1.0f * Screen.width - 480.0f) / 480.0f * 100.0f;
        float size = (x * width) / 100.0f;
        return x + size;
    }

    float ScaleY(float y)
    {
        float height = (1.0f * Screen.height - 800.0f) / 800.0f * 100.0f;
        float size = (y * height) / 100.0f;
        return y + size;
    }
}
