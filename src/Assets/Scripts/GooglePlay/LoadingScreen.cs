/*
 * Loads the progress frames and a 1x1 black texture, then computes a centred frame rectangle and
 * starts a coroutine that only waits half a second. Its OnGUI and FixedUpdate bodies are empty,
 * and LoadGameLevel switches to the "mainGame" scene by name.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
    [SerializeField]
    private Texture2D _TextureBg;
    public static bool _isLoadingScene = false;

    private Texture2D[] mProgressTexture = new Texture2D[12];

    int mCounter;

    private Rect _mRectProcessing;

    private Texture2D blackTexture;

    private int _IndexProcessing;


    private int _ScreenWidth;
    private int _ScreenHeight;

    private Rect _mProgressRect;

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
        // Unlike LoadingProgress, ScaleX here uses 800 px and ScaleY 480 px as reference sizes, so
        // on a 1600x960 screen both double.
        _mProgressRect = new Rect((_ScreenWidth - ScaleX(_Width)) / 2.0f, (_ScreenHeight - ScaleY(_Height)) / 2.0f, ScaleX(_Width), ScaleY(_Height));

        blackTexture = new Texture2D(1, 1);
        // (0,0) is the texture's only pixel, and Apply uploads the change so drawing can use it.
        blackTexture.SetPixel(0, 0, Color.black);
        blackTexture.Apply();
        mEnumerator = StartTimerCounter();
        StartCoroutine(mEnumerator);
    }

    IEnumerator StartTimerCounter()
    {
        yield return new WaitForSeconds(0.5f);
    }

    void FixedUpdate()
    {
    }

    void OnGUI()
    {
    }

    void LoadGameLevel()
    {
        Application.LoadLevel("mainGame");
        _IndexProcessing = 2;
    }

    float ScaleX(float x)
    {
        float width = (1.0f * Screen.width - 800.0f) / 800.0f * 100.0f;
        float size = (x * width) / 100.0f;
        return x + size;
    }

    float ScaleY(float y)
    {
        float height = (1.0f * Screen.height - 480.0f) / 480.0f * 100.0f;
        float size = (y * height) / 100.0f;
        return y + size;
    }
}
