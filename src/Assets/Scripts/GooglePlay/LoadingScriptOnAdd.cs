/*
 * Shows a full-screen loading image while switching to the scene named in
 * InitializeAddHandler._Screen. Once the static _isLoadingScene becomes true, the next FixedUpdate
 * clears it, marks this instance as the loader and calls LoadGameLevel. From then on, OnGUI draws
 * the background and an animated progress frame until the scene changes.
 */
using UnityEngine;
using System.Collections;

public class LoadingScriptOnAdd : MonoBehaviour
{
    [SerializeField]
    private Texture2D _TextureBg;
    public static bool _isLoadingScene = false;

    private Texture2D[] mProgressTexture = new Texture2D[12];

    int mCounter;
    int mFrames;
    private Texture2D[] mTextureProcessing = new Texture2D[3];
    private Texture2D blackTexture;

    private Rect _mRectProcessing;
    private Rect _mProgressRect;

    private int _IndexProcessing;


    private int _ScreenWidth;
    private int _ScreenHeight;
    private bool _isSceneThis;
    IEnumerator mEnumerator;
    // Use this for initialization
    void Start()
    {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        for (int i = 0; i < mProgressTexture.Length; i++)
        {
            mProgressTexture[i] = Resources.Load("Loading/Progress/" + (i + 1), typeof(Texture2D)) as Texture2D;
        }

        int _Width = mProgressTexture[0].width;
        int _Height = mProgressTexture[0].height;
        _mProgressRect = new Rect((_ScreenWidth - ScaleX(_Width)) / 2.0f, (_ScreenHeight - ScaleY(_Height)) / 2.0f, ScaleX(_Width), ScaleY(_Height));

        blackTexture = new Texture2D(1, 1);
        blackTexture.SetPixel(0, 0, Color.black);
        blackTexture.Apply();
    }

    void FixedUpdate()
    {
        // Every 20th fixed step advances the frame, so at a 0.02 s step the animation moves 2.5
        // times a second and wraps from 10 back to 0.
        if (++mFrames % 20 == 0)
        {
            mCounter++;
        }
        if (mCounter > 10)
        {
            mCounter = 0;
        }

        if (_isLoadingScene == true)
        {
            _isSceneThis = true;
            // Clearing the static flag at once stops later steps or other instances from starting
            // the load again.
            _isLoadingScene = false;
            LoadGameLevel();
        }
    }

    void OnGUI()
    {
        // _isSceneThis is per instance, so only the object that started the load draws the
        // overlay.
        if (_isSceneThis == true)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _TextureBg);
            GUI.DrawTexture(_mProgressRect, mProgressTexture[mCounter]);
        }
    }

    void LoadGameLevel()
    {
        Application.LoadLevel(InitializeAddHandler._Screen);
        _IndexProcessing = 2;
    }

    float ScaleX(float x)
    {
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
